using UnityEngine;

public class PlayerWeb : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Holds the aim line and the fired line as separate renderers.
	/// </summary>
	[SerializeField]
	public WebAim webAim;

	[SerializeField]
	public WebFire webFire;
}
