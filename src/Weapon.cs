using UnityEngine;

public class Weapon : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// bulletCount bullets spread evenly across fireDegree around dir, one after another.
	/// </summary>
	public void Fire(Player target, Vector3 dir)
	{
		for (int i = 0; i < bulletCount; i++)
		{
			var degree = bulletCount > 1 ? -fireDegree / 2 + fireDegree * i / (bulletCount - 1) : 0;
			Fire(target, dir, degree, i * 0.05f);
		}
	}

	/// <summary>
	/// After delay, a bullet leaves firePos turned degree around the z axis from dir.
	/// </summary>
	private void Fire(Player target, Vector3 dir, float degree, float delay)
	{
		this.Run(this.WaitForSeconds(delay, () =>
		{
			var shot = Quaternion.AngleAxis(degree, Vector3.forward) * dir;
			Instantiate(bullet, firePos.transform.position, Quaternion.LookRotation(shot), transform.root);
		}));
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
