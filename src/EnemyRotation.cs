/*
 * Turns its object about the z axis each physics step, in a direction picked at random on wake,
 * and can switch that direction on request.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spins the enemy during boss fights, once the boss enables it. Middle and None do not spin.
/// </summary>
public class EnemyRotation : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed;
    [SerializeField]
    private RotateDirection direction;

    private RotateDirection targetDirection;

    private void Awake()
    {
        var dir = (0.5f < Random.Range(0f, 1f));

        if (dir)
            direction = RotateDirection.Left;
        else
            direction = RotateDirection.Right;
    }

    /// <summary>
    /// Only stores the new direction unless direct is true; then local rotation snaps to identity
    /// and the direction takes effect at once.
    /// </summary>
    public void SetDireiction(RotateDirection rotateDirection, bool direct = false)
    {
        targetDirection = rotateDirection;
        if (direct)
            EndRotation();
    }

    private void FixedUpdate()
    {
        if (enabled == false)
            return;

        // Left turns about forward and Right about back, by rotationSpeed degrees a second; speed
        // 90 at a 0.02 step turns 1.8 degrees.
        if (direction == RotateDirection.Left)
            transform.rotation *= Quaternion.AngleAxis(rotationSpeed * Time.deltaTime, Vector3.forward);
        else if (direction == RotateDirection.Right)
            transform.rotation *= Quaternion.AngleAxis(rotationSpeed * Time.deltaTime, Vector3.back);
    }

    private void EndRotation()
    {
        transform.localRotation = Quaternion.Euler(Vector3.zero);

        direction = targetDirection;
    }



}
