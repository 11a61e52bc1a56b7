using UnityEngine;

[System.Serializable]
public class Excute_EnemyAttackInfo : BezierPointExcute
{
    /// <summary>
    /// Tells the enemy to choose its attack area information when this point is reached.
    /// </summary>
    public override void Excute(GameObject follower) {
        follower.GetComponent<Enemy>().SelectAttackAreaInfo();
    }

}
