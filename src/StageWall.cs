/*
 * MonoBehaviour marking a wall object with its StageWallType, editable in the Inspector.
 */
using UnityEngine;

public class StageWall : MonoBehaviour
{
    [SerializeField]
    public StageWallType type;
}
