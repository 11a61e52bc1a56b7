using UnityEngine;

/// <summary>
/// Unity sends OnTriggerEnter only when one collider is a trigger and a Rigidbody is involved.
/// </summary>
public class PlayerDieCollider : MonoBehaviour
{
	public void SetPlayer(Player p)
	{
	}

	public Player GetPlayer
	{
		get
		{
			return null;
		}
	}

	public void OnTriggerEnter(Collider collider)
	{
	}

	private Player player;
}
