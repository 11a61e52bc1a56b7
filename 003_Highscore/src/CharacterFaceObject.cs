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
	}

	public override void SetFace(FaceType type)
	{
	}
}
