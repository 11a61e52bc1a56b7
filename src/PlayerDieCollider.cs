using UnityEngine;

/// <summary>
/// Unity sends OnTriggerEnter only when one collider is a trigger and a Rigidbody is involved.
/// </summary>
public class PlayerDieCollider : MonoBehaviour
{
	public void SetPlayer(Player p)
	{
		player = p;
	}

	public Player GetPlayer
	{
		get
		{
			return player;
		}
	}

	/// <summary>
	/// A living enemy, a missile or an obstacle touching it ends the run, unless the player is
	/// immortal.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		if (player == null || player.IsDie)
			return;

		var enemy = collider.GetComponentInParent<Enemy>();
		if ((enemy != null && enemy.IsDie == false) || collider.CompareTag(Tags.Missile) || collider.CompareTag(Tags.Obstacle))
			player.OnPlayerDie();
	}

	private Player player;
}
