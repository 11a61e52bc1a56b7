/*
 * Value-type bundle for one web target: linked objects, web and move positions, direction and
 * flags.
 */
using UnityEngine;

public struct PlayerWebTargetInfo
{
    public GameObject targetObject;
    public GameObject catchObject;
    public GameObject targetEnemy;
    public Vector3 webTargetPos;
    public Vector3 moveTargetNormal;
    public Vector3 moveTargetPos;
    public Direction moveDir;
    public bool moveEnable;
    public bool isWall;
}
