/*
 * Wraps the LineRenderer on the same object as a two-point line for subclasses to extend. Awake
 * caches the renderer, so the other members need it to have run first. DrawLine sets both ends,
 * shows the line and stores its end and unit direction. Clear empties and hides it, and Disappear
 * fades it out before clearing.
 */
using System.Collections;
using UnityEngine;

public class MyLineRenderer : MonoBehaviour
{
	protected void Awake()
	{
		renderer = GetComponent<LineRenderer>();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	public virtual void Clear()
	{
		renderer.positionCount = 0;
		renderer.enabled = false;
	}

	public virtual void DrawLine(Vector3 start, Vector3 end, bool moveEnable, bool isEnemy)
	{
		// The two flags are ignored at this level.
		DrawLine(start, end);
	}

	public virtual void DrawLine(Vector3 start, Vector3 end)
	{
		renderer.positionCount = 2;
		renderer.SetPosition(0, start);
		renderer.SetPosition(1, end);
		renderer.enabled = true;

		finishPoint = end;
		// Stays zero when start equals end.
		direction = (end - start).normalized;
	}

	public void Disappear()
	{
		StartCoroutine(Hide());
	}

	/// <summary>
	/// Fades the line's colour out over hideTime, then clears it and restores the colour.
	/// </summary>
	private IEnumerator Hide()
	{
		currentMat = renderer.material;
		var color = currentMat.color;

		// With hideTime zero or less, the loop is skipped and the line clears at once.
		for (float time = 0; time < hideTime; time += Time.deltaTime)
		{
			currentMat.color = new Color(color.r, color.g, color.b, color.a * (1 - time / hideTime));
			yield return null;
		}

		Clear();
		currentMat.color = color;
	}

	[SerializeField]
	private float hideTime;

	protected LineRenderer renderer;

	protected Material currentMat;

	protected Vector3 finishPoint;

	protected Vector3 direction;
}
