using UnityEngine;

public class CharacterProperty : MonoBehaviour
{
	/// <summary>
	/// Serialized so it can be set per object in the inspector.
	/// </summary>
	[SerializeField]
	private bool immortal;

	/// <summary>
	/// Whether this character is immortal.
	/// </summary>
	public bool IsImmortal()
	{
		return immortal;
	}
}
