using UnityEngine;

public class WebAim : MyLineRenderer
{
	protected void Awake()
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

	public override void DrawLine(Vector3 start, Vector3 end, bool moveEnable, bool isEnemy)
	{
	}

	public override void DrawLine(Vector3 start, Vector3 end)
	{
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
