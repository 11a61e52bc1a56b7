/*
 * Holds one path point's two handle transforms and the actions that run when a follower reaches
 * it; Excute calls each action in array order.
 */
using UnityEngine;


public class BezierPoint : MonoBehaviour
{
    [SerializeField] Transform first = null;
    [SerializeField] Transform second = null;

    [SerializeField] BezierPointExcute[] excutes = null;

    public Vector3 First { get { return first.position; } }
    public Vector3 Second { get { return second.position; } }

    public void Excute(GameObject follower)
    {
        for (int i = 0; i < excutes.Length; ++i)
            excutes[i].Excute(follower);
    }

}
