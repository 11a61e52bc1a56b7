using System.Collections.Generic;
using com.americasbestmedia.abmsdk;
using com.ootii.Messages;
using DigitalOpus.MB.Core;
using UnityEngine;

/// <summary>
/// Enemy extends Character; Boss derives from it and overrides StartPlay, PlayAnim and Die.
/// </summary>
public class Enemy : Character
{
	[SerializeField]
	public GameObject attackFirePos;

	[SerializeField]
	protected GameObject weapon;

	[SerializeField]
	protected CharacterFace face;

	/// <summary>
	/// Public and serialized, so other classes and the inspector can set it.
	/// </summary>
	[SerializeField]
	public bool playerAttackIgnore;

	protected List<Collider> colliderList;

	protected bool die;

	/// <summary>
	/// Protected, so only Enemy and its subclasses such as Boss can set it.
	/// </summary>
	protected bool isBoss;

	protected EnemyAttackInfo attackInfo;

	public bool IsDie
	{
		get
		{
			return default(bool);
		}
	}

	protected override void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public virtual void StartPlay()
	{
	}

	public virtual void PlayAnim(EnemyAnimType type)
	{
	}

	/// <summary>
	/// Public, so other code can call it as well as Unity's trigger callbacks.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
	}

	private bool CheckAttack()
	{
		return default(bool);
	}

	/// <summary>
	/// Virtual, so Boss can supply its own death handling; blood defaults to true.
	/// </summary>
	public virtual bool Die(Vector3 point, Vector3 dir, bool blood = true)
	{
		return default(bool);
	}

	public void Attack(Player player, Vector3 hitDir, bool hit)
	{
	}

	public bool Fire(Player player, Vector3 hitDir, Vector3 hitPoint, bool fire = true)
	{
		return default(bool);
	}

	/// <summary>
	/// Static, so it can be called on any Transform without an Enemy instance.
	/// </summary>
	public static void ChangeLayersRecursively(Transform trans, int layer)
	{
	}
}
