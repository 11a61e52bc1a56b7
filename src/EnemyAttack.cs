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
		enemy = e;
	}

	/// <summary>
	/// Virtual, so subclasses can replace the attack; the parameters match Enemy.Attack.
	/// A blow that is not parried (hit false) ends the run unless the player is immortal.
	/// </summary>
	public virtual void Attack(Player player, Vector3 hitDir, bool hit)
	{
		if (hit == false)
			player.OnPlayerDie();
	}
}
