using UnityEngine;

/// <summary>
/// Base face switcher; the subclasses override SetFace with their own version.
/// </summary>
public class CharacterFace : MonoBehaviour
{
	protected void Awake()
	{
		SetFace(FaceType.idle);
	}

	public virtual void SetFace(FaceType type)
	{
	}

	/// <summary>
	/// The face turns with the flight: mirrored flights flip it on x.
	/// </summary>
	public void UpdateState(bool isMirror, bool isBottom, bool isTop, bool isLeft, bool isRight)
	{
		var scale = transform.localScale;
		scale.x = Mathf.Abs(scale.x) * (isMirror ? -1 : 1);
		transform.localScale = scale;
	}
}
