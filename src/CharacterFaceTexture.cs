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
		SetFace(FaceType.idle);
	}

	/// <summary>
	/// Puts a random sprite of the type on the face's material; a type with none leaves it.
	/// </summary>
	public override void SetFace(FaceType type)
	{
		var faces = type == FaceType.die ? die : type == FaceType.win ? win : type == FaceType.hit ? hit : idle;
		if (faces == null || faces.Length == 0)
			return;

		renderer.material.mainTexture = faces[Random.Range(0, faces.Length)].texture;
	}
}
