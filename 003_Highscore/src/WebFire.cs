using UnityEngine;

public class WebFire : MyLineRenderer
{
	/// <summary>
	/// This private Awake also hides the protected base Awake.
	/// </summary>
	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void Clear()
	{
	}

	public void StartDrawLine(Vector3 start, Vector3 end)
	{
	}

	public WebFire()
	{
	}

	[SerializeField]
	private GameObject tip;

	private bool draw;
}
