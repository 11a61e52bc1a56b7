using System.Collections;
using UnityEngine;

public class MyLineRenderer : MonoBehaviour
{
	/// <summary>
	/// WebAim declares its own non-override Awake, which hides this one.
	/// </summary>
	protected void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public virtual void Clear()
	{
	}

	/// <summary>
	/// Virtual: WebAim overrides both DrawLine overloads, while WebFire keeps these.
	/// </summary>
	public virtual void DrawLine(Vector3 start, Vector3 end, bool moveEnable, bool isEnemy)
	{
	}

	public virtual void DrawLine(Vector3 start, Vector3 end)
	{
	}

	public void Disappear()
	{
	}

	private IEnumerator Hide()
	{
		return null;
	}

	[SerializeField]
	private float hideTime;

	protected LineRenderer renderer;

	protected Material currentMat;

	protected Vector3 finishPoint;

	protected Vector3 direction;
}
