using System;
using UnityEngine;

public class PlayerHitCollider : MonoBehaviour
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

	public bool CheckEanble
	{
		get
		{
			return GetComponent<Collider>().enabled;
		}
	}

	/// <summary>
	/// Unity does not send OnTriggerExit if either object is disabled or destroyed while still
	/// overlapping.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		onPlayerEnter?.Invoke(transform.position, collider);
	}

	public void OnTriggerExit(Collider collider)
	{
		if (player != null)
			player.OnTriggerExit2(collider);
	}

	public void SetEnable(bool enable)
	{
		GetComponent<Collider>().enabled = enable;
	}

	public bool isChest;

	/// <summary>
	/// What the player does on contact at this collider's position; the player sets it.
	/// </summary>
	public Action<Vector3, Collider> onPlayerEnter;

	private Player player;
}
