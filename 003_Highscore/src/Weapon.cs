using UnityEngine;

public class Weapon : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Fire(Player target, Vector3 dir)
	{
	}

	private void Fire(Player target, Vector3 dir, float degree, float delay)
	{
	}

	/// <summary>
	/// SerializeField keeps these private fields editable per prefab in the inspector.
	/// </summary>
	[SerializeField]
	private GameObject bullet;

	[SerializeField]
	private int bulletCount;

	[SerializeField]
	private float fireDegree;

	[SerializeField]
	private GameObject firePos;
}
