using UnityEngine;

public partial class StageObject_PlayerUnbreakable
{
    /// <summary>
    /// Breaks once: the intact model hides and each piece is pushed away from the player.
    /// </summary>
    void StartBreak(Collider other)
    {
        rigidbodies = GetComponentsInChildren<Rigidbody>();
        ObjectUtil.Break(normal, rigidbodies, other, force, forceAdd);
    }
}
