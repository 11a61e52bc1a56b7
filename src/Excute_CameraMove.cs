using UnityEngine;

[System.Serializable]
public class Excute_CameraMove : BezierPointExcute
{
    [SerializeField] Transform target = null;
    [SerializeField] float lerpTime = 0;

    /// <summary>
    /// The camera turns to target over lerpTime.
    /// </summary>
    public override void Excute(GameObject follower)
    {
        CameraController.Instance.SetTarget(target, lerpTime);
    }
}
