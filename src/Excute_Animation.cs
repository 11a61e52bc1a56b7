[System.Serializable]
public class Excute_Animation : BezierPointExcute
{
    [UnityEngine.SerializeField] EnemyAnimType animType = EnemyAnimType.Walk;

    /// <summary>
    /// Sets the enemy's animation to animType through PlayAnim.
    /// </summary>
    public override void Excute(UnityEngine.GameObject follower)
    {
        follower.GetComponent<Enemy>().PlayAnim(animType);
    }
}
