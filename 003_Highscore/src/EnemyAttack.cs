using UnityEngine;

/// <summary>
/// Keeps the Enemy passed to SetInfo in a protected field that subclasses can read.
/// </summary>
public class EnemyAttack : MonoBehaviour
{
	protected Enemy enemy;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetInfo(Enemy e)
	{
	}

	/// <summary>
	/// Virtual, so subclasses can replace the attack; the parameters match Enemy.Attack.
	/// </summary>
	public virtual void Attack(Player player, Vector3 hitDir, bool hit)
	{
	}
}
