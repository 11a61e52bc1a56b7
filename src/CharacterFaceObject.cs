using UnityEngine;

/// <summary>
/// Holds one serialized GameObject array for each of the idle, die, win and hit faces.
/// </summary>
public class CharacterFaceObject : CharacterFace
{
	[SerializeField]
	private GameObject[] idle;

	[SerializeField]
	private GameObject[] die;

	[SerializeField]
	private GameObject[] win;

	[SerializeField]
	private GameObject[] hit;

	private GameObject select;

	private bool init;

	private void Awake()
	{
		SetFace(FaceType.idle);
	}

	/// <summary>
	/// Hides the face shown and shows a random one of the type; a type with none keeps it hidden.
	/// </summary>
	public override void SetFace(FaceType type)
	{
		if (select != null)
			select.SetActive(false);

		var faces = type == FaceType.die ? die : type == FaceType.win ? win : type == FaceType.hit ? hit : idle;
		if (faces == null || faces.Length == 0)
			return;

		select = faces[Random.Range(0, faces.Length)];
		select.SetActive(true);
	}
}
