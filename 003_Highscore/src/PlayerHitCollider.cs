using UnityEngine;

public class PlayerHitCollider : MonoBehaviour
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

	public bool CheckEanble
	{
		get
		{
			bool result = false;
			return result;
		}
	}

	/// <summary>
	/// Unity does not send OnTriggerExit if either object is disabled or destroyed while still
	/// overlapping.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
	}

	public void OnTriggerExit(Collider collider)
	{
	}

	public void SetEnable(bool enable)
	{
	}

	public bool isChest;

	private Player player;
}
