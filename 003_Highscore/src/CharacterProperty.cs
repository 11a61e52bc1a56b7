using UnityEngine;

public class CharacterProperty : MonoBehaviour
{
	/// <summary>
	/// Serialized so it can be set per object in the inspector.
	/// </summary>
	[SerializeField]
	private bool immortal;

	/// <summary>
	/// Returns a bool that callers test for immortality.
	/// </summary>
	public bool IsImmortal()
	{
		return default(bool);
	}
}
