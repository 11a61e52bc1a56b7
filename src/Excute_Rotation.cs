using UnityEngine;


[System.Serializable]
public class Excute_Rotation : BezierPointExcute
{
    [SerializeField] RotateDirection direction = RotateDirection.None;
    [SerializeField] bool direct = false;

    /// <summary>
    /// direct applies the direction at once instead of after the current turn.
    /// </summary>
    public override void Excute(GameObject follower)
    {
        follower.GetComponent<Boss>().ChangeRotation(direction, direct);
    }
}
