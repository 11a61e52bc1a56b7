using UnityEngine;

/// <summary>
/// Connects a hit collider to the Enemy it belongs to.
/// </summary>
public class EnemyHitCollider : MonoBehaviour
{
    [SerializeField]
    private Enemy enemy;

    public Enemy GetEnemy { get { return enemy; } }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetEnemy(Enemy enemy)
    {
        this.enemy = enemy;
    }
}
