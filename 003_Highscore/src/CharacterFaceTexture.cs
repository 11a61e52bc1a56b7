using UnityEngine;

/// <summary>
/// Holds sprite arrays for each face, shown through the serialized MeshRenderer.
/// </summary>
public class CharacterFaceTexture : CharacterFace
{
	[SerializeField]
	private MeshRenderer renderer;

	[SerializeField]
	private Sprite[] idle;

	[SerializeField]
	private Sprite[] die;

	[SerializeField]
	private Sprite[] win;

	[SerializeField]
	private Sprite[] hit;

	private void Awake()
	{
	}

	public override void SetFace(FaceType type)
	{
	}
}
