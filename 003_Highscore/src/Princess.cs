using UnityEngine;

public class Princess : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetResult(bool success)
	{
	}

	public void SetFace(FaceType type)
	{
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
}
