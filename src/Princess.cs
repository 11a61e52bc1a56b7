using UnityEngine;

public class Princess : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Facing right (+x).
	/// </summary>
	public bool Right
	{
		get { return transform.forward.x >= 0f; }
	}

	public void SetResult(bool success)
	{
		SetFace(success ? FaceType.win : FaceType.die);
		animator.SetTrigger(success ? "Win" : "Die");
		effectHeart.SetActive(success);
	}

	/// <summary>
	/// Puts a random sprite of the face on the face material; there are no hit faces, so hit shows
	/// an idle one.
	/// </summary>
	public void SetFace(FaceType type)
	{
		Sprite[] faces = type == FaceType.win ? win : type == FaceType.die ? die : idle;
		if (faces != null && faces.Length > 0)
			faceMat.mainTexture = faces[Random.Range(0, faces.Length)].texture;
	}

	/// <summary>
	/// She holds the stage item while enemies are still left.
	/// </summary>
	public void TransitionGetState()
	{
		animator.SetTrigger("Get");
	}

	/// <summary>
	/// These private serialized references are set in the Inspector, and any left unassigned are
	/// null at runtime.
	/// </summary>
	[SerializeField]
	private Animator animator;

	[SerializeField]
	private GameObject effectHeart;

	[SerializeField]
	private Material faceMat;

	[SerializeField]
	private Sprite[] idle;

	[SerializeField]
	private Sprite[] die;

	[SerializeField]
	private Sprite[] win;

	/// <summary>
	/// The model; its first child holds the items she is given.
	/// </summary>
	[SerializeField]
	public GameObject graphics;
}
