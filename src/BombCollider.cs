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
        animation = GetComponent<Animation>();
    }
    private void Start()
    {
    }

    /// <summary>
    /// The blast lasts as long as its animation (a moment without one), then ends.
    /// </summary>
    private void Update()
    {
        updateTime += Time.deltaTime;
        if (updateTime >= (animation != null && animation.clip != null ? animation.clip.length : 0.2f))
            gameObject.SetActive(false);
    }
    public void SetForce(float power, float powerY)
    {
        force = power;
        forceY = powerY;
        updateTime = 0f;
        if (animation != null)
            animation.Play();
    }
    /// <summary>
    /// Pushes what it reaches away from the blast (and up), and kills the enemies and the player.
    /// </summary>
    public void OnTriggerEnter(Collider collider)
    {
        Vector3 dir = (collider.transform.position - transform.position).normalized;
        Rigidbody body = collider.attachedRigidbody;
        if (body != null)
            body.AddForce(dir * force + Vector3.up * forceY, ForceMode.Impulse);

        Enemy enemy = collider.GetComponentInParent<Enemy>();
        if (enemy != null)
            enemy.Die(collider.transform.position, dir);
        Player player = collider.GetComponentInParent<Player>();
        if (player != null)
            player.OnPlayerDie();
    }
}
