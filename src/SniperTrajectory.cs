using UnityEngine;

/// <summary>
/// A bow enemy's aim arc, shown while it stops to shoot.
/// </summary>
public class SniperTrajectory : MonoBehaviour
{
    /// <summary>
    /// True while the player holds still inside the arc; the enemy keeps tracking then.
    /// </summary>
    public bool isMouseStop;
}
