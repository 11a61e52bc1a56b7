using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerWeb : MonoBehaviour
{
	private void Start()
	{
		attackCapsule.gameObject.SetActive(false);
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

	/// <summary>
	/// The web's look, put on the character's web parts.
	/// </summary>
	[SerializeField]
	public Material material;

	/// <summary>
	/// The trigger along the thrown web that hits enemies.
	/// </summary>
	[SerializeField]
	private CapsuleCollider attackCapsule;

	[SerializeField]
	private Animator animator;

	/// <summary>
	/// The point the web sticks to, made at the first throw; it follows the object hit.
	/// </summary>
	private GameObject anchor;

	private Coroutine moveCo;

	public int WebNo { get; set; }

	/// <summary>
	/// The attach point while the web holds; null otherwise.
	/// </summary>
	public GameObject CurrentAttachTarget { get; private set; }

	public Vector3 InputDir { get; private set; }

	/// <summary>
	/// Stretches the attack trigger along the web's length, from the web's origin forward.
	/// </summary>
	public CapsuleCollider MakeAttackCapsule(float length)
	{
		attackCapsule.height = length;
		attackCapsule.center = new Vector3(0, 0, length / 2);
		return attackCapsule;
	}

	/// <summary>
	/// Throws the web from start to target at fireSpeed; when it sticks it calls onCatch and pulls
	/// the player to the attach point at moveSpeed until released, then calls release once for each
	/// of the four lists.
	/// </summary>
	public void Move(CapsuleCollider capsule, Vector3 start, Vector3 dir, List<RaycastHit> bgHits, List<Enemy> enemy, List<GameObject> moveTarget,
		List<Collider> colliders, bool isEnemyHit, RaycastHit enemyHit, float moveSpeed, float fireSpeed, float fireMaxLength, Vector3 target,
		Action<object> release, Action<PlayerWebTargetInfo> onCatch)
	{
		Clear();
		InputDir = dir;
		moveCo = StartCoroutine(Shoot(capsule, start, dir, bgHits, enemy, moveTarget, colliders, isEnemyHit, enemyHit, moveSpeed, fireSpeed, fireMaxLength, target, release, onCatch));
	}

	private IEnumerator Shoot(CapsuleCollider capsule, Vector3 start, Vector3 dir, List<RaycastHit> bgHits, List<Enemy> enemy, List<GameObject> moveTarget,
		List<Collider> colliders, bool isEnemyHit, RaycastHit enemyHit, float moveSpeed, float fireSpeed, float fireMaxLength, Vector3 target,
		Action<object> release, Action<PlayerWebTargetInfo> onCatch)
	{
		capsule.transform.position = start;
		capsule.transform.rotation = Quaternion.LookRotation(dir);
		capsule.gameObject.SetActive(true);
		webFire.StartDrawLine(start, target);

		// The web flies at the pace of the player's throw: fireSpeed / fireMaxLength seconds for the
		// full length.
		yield return new WaitForSeconds(fireSpeed / fireMaxLength * (target - start).magnitude / fireMaxLength);

		capsule.gameObject.SetActive(false);

		foreach (var hit in bgHits)
			colliders.Add(hit.collider);

		var info = new PlayerWebTargetInfo { webTargetPos = target, moveEnable = true };
		var hitObject = isEnemyHit ? enemyHit.transform : (bgHits.Count > 0 ? bgHits[0].transform : null);

		// An enemy in the web's way dies; the web still sticks where it hit.
		if (isEnemyHit)
		{
			var e = enemyHit.transform.GetComponentInParent<Enemy>();
			if (e != null && e.Die(enemyHit.point, dir))
			{
				enemy.Add(e);
				info.targetEnemy = e.gameObject;
			}
		}

		if (anchor == null)
			anchor = new GameObject("WebAnchor");
		anchor.transform.SetParent(hitObject, true);
		anchor.transform.position = target;
		CurrentAttachTarget = anchor;

		info.targetObject = hitObject != null ? hitObject.gameObject : anchor;
		info.catchObject = anchor;
		info.isWall = hitObject != null && hitObject.gameObject.layer == LayerMask.NameToLayer(Layers.Wall);
		moveTarget.Add(info.targetObject);
		onCatch(info);

		var body = GetComponentInParent<Player>().transform;
		while (CurrentAttachTarget != null && (anchor.transform.position - body.position).magnitude > 0.05f)
		{
			var way = anchor.transform.position - body.position;
			body.position += way.normalized * Mathf.Min(way.magnitude, moveSpeed * Time.deltaTime);
			webFire.DrawLine(transform.position, anchor.transform.position);
			yield return null;
		}

		release(colliders);
		release(bgHits);
		release(enemy);
		release(moveTarget);
		moveCo = null;
	}

	/// <summary>
	/// Lets go of the attach point; done reports whether the web was holding.
	/// </summary>
	public void BeRelease(Action<bool> done)
	{
		var holding = CurrentAttachTarget != null;
		CurrentAttachTarget = null;
		done(holding);
	}

	public void Play(string name)
	{
		animator.Play(name);
	}

	/// <summary>
	/// Stops the throw or pull at once and hides the web.
	/// </summary>
	public void Clear()
	{
		if (moveCo != null)
			StopCoroutine(moveCo);
		moveCo = null;
		CurrentAttachTarget = null;
		attackCapsule.gameObject.SetActive(false);
		webFire.Clear();
	}
}
