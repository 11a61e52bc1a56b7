using UnityEngine;

[System.Serializable]
public class Excute_CameraMove : BezierPointExcute
{
    [SerializeField] Transform target = null;
    [SerializeField] float lerpTime = 0;

    /// <summary>
    /// The body is empty, so target and lerpTime have no effect.
    /// </summary>
    public override void Excute(GameObject follower)
    {
    }
}
