using UnityEngine;

public class WebAim : MyLineRenderer
{
	protected void Awake()
	{
		base.Awake();
		Clear();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void Clear()
	{
		base.Clear();
		targetUIWall.SetActive(false);
		targetUIEnemy.SetActive(false);
	}

	/// <summary>
	/// The line takes the material of its moveEnable state; the marker of the hit kind stands at
	/// the end, tinted the same way.
	/// </summary>
	public override void DrawLine(Vector3 start, Vector3 end, bool moveEnable, bool isEnemy)
	{
		base.DrawLine(start, end);
		renderer.material = moveEnable ? moveEnableMat : moveDisableMat;

		var marker = isEnemy ? targetUIEnemy : targetUIWall;
		targetUIWall.SetActive(isEnemy == false);
		targetUIEnemy.SetActive(isEnemy);
		marker.transform.position = end;
		marker.GetComponent<Renderer>().material.color = moveEnable ? targetUIEnableColor : targetUIDisableColor;
	}

	public override void DrawLine(Vector3 start, Vector3 end)
	{
		DrawLine(start, end, true, false);
	}

	public WebAim()
	{
	}

	/// <summary>
	/// One material for each moveEnable state passed to DrawLine.
	/// </summary>
	[SerializeField]
	private Material moveEnableMat;

	[SerializeField]
	private Material moveDisableMat;

	/// <summary>
	/// Wall and enemy markers, matching the isEnemy flag of DrawLine.
	/// </summary>
	[SerializeField]
	private GameObject targetUIWall;

	[SerializeField]
	private GameObject targetUIEnemy;

	[SerializeField]
	private Color targetUIEnableColor;

	[SerializeField]
	private Color targetUIDisableColor;
}
