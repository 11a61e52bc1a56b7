using UnityEngine;

/// <summary>
/// Base face switcher; the subclasses override SetFace with their own version.
/// </summary>
public class CharacterFace : MonoBehaviour
{
	protected void Awake()
	{
	}

	public virtual void SetFace(FaceType type)
	{
	}
}
