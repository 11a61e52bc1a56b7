using UnityEngine;


[System.Serializable]
public class Excute_Rotation : BezierPointExcute
{
    [SerializeField] RotateDirection direction = RotateDirection.None;
    [SerializeField] bool direct = false;

    /// <summary>
    /// Only direction is applied; the direct flag is not read.
    /// </summary>
    public override void Excute(GameObject follower)
    {
        follower.GetComponent<Enemy>().SetDirection(direction);
    }
}
