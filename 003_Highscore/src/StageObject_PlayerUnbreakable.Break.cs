using UnityEngine;

public partial class StageObject_PlayerUnbreakable
{
    /// <summary>
    /// Breaks once: the intact model hides and each piece is pushed away from the player.
    /// </summary>
    void StartBreak(Collider other)
    {
        if (!normal.activeSelf)
            return;
        normal.SetActive(false);
        rigidbodies = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody r in rigidbodies)
        {
            Vector3 dir = (r.transform.position - other.transform.position).normalized;
            r.isKinematic = false;
            r.AddForce(dir * (force + Random.Range(0f, forceAdd)), ForceMode.Impulse);
        }
    }
}
