using UnityEngine;

[System.Serializable]
public class Excute_EnemyAttackInfo : BezierPointExcute
{
    [SerializeField] EnemyAttackInfo attackInfo = null;

    /// <summary>
    /// Gives the boss this point's attack when this point is reached.
    /// </summary>
    public override void Excute(GameObject follower) {
        follower.GetComponent<Boss>().ChangeAttackInfo(attackInfo);
    }

}
