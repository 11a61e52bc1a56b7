using UnityEngine;

public class WebFire : MyLineRenderer
{
	/// <summary>
	/// This private Awake also hides the protected base Awake.
	/// </summary>
	private void Awake()
	{
		base.Awake();
	}

	private void Start()
	{
	}

	/// <summary>
	/// While drawing, the head of the line closes half the remaining way to the end each frame,
	/// with the tip on it.
	/// </summary>
	private void Update()
	{
		if (draw == false)
			return;

		var head = Vector3.Lerp(renderer.GetPosition(1), finishPoint, 0.5f);
		renderer.SetPosition(1, head);
		tip.transform.position = head;
	}

	public override void Clear()
	{
		base.Clear();
		draw = false;
		tip.SetActive(false);
	}

	public void StartDrawLine(Vector3 start, Vector3 end)
	{
		SetActive(true);
		DrawLine(start, start);
		finishPoint = end;
		tip.SetActive(true);
		tip.transform.position = start;
		draw = true;
	}

	public WebFire()
	{
	}

	[SerializeField]
	private GameObject tip;

	private bool draw;
}
