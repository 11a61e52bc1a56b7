/*
 * When its point is reached, sets the follower's Boss speed to the configured value.
 */
using UnityEngine;

[System.Serializable]
public class Excute_Speed : BezierPointExcute
{ 
    [SerializeField] float speed = 0;

    public override void Excute(GameObject follower)
    {
        follower.GetComponent<Boss>().ChangeSpeed(speed);
    }
}
