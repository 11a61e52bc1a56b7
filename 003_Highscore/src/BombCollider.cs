using UnityEngine;

/// <summary>
/// Stores horizontal and vertical push forces set through SetForce for objects it touches.
/// </summary>
public class BombCollider : MonoBehaviour
{
    private float updateTime;
    private float force;
    private float forceY;
    private Animation animation;
    private void Awake()
    {
    }
    private void Start()
    {
    }

    private void Update()
    {
    }
    public void SetForce(float power, float powerY)
    {
    }
    public void OnTriggerEnter(Collider collider)
    {
    }
}
