using System.Collections.Generic;
using RootMotion.FinalIK;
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

	/// <summary>
	/// The aim and look rigs of the model, blended by EnemyLookat and the fan.
	/// </summary>
	[SerializeField]
	public AimIK aim;

	[SerializeField]
	public LookAtIK lookAtik;

	/// <summary>
	/// The force and spin of the death throw.
	/// </summary>
	[SerializeField]
	private float dieForce = 5f;

	[SerializeField]
	private Vector3 dieTorque = new Vector3(0, 0, 5f);

	public Princess target;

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
			return die;
		}
	}

	/// <summary>
	/// The patrol: while Move is set, the model walks along its local x at Dir units a second.
	/// </summary>
	public bool Move { get; set; }

	public float Dir { get; set; }

	public GameObject Model => character;

	protected override void Awake()
	{
		base.Awake();
		colliderList = new List<Collider>(GetComponentsInChildren<Collider>());
		foreach (var hitCollider in GetComponentsInChildren<EnemyHitCollider>())
			hitCollider.SetEnemy(this);
		attackInfo = GetComponent<EnemyAttackInfo>();
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (Move == false || die)
			return;

		character.transform.localPosition += Vector3.right * Dir * Time.deltaTime;
	}

	public virtual void StartPlay()
	{
		GetComponent<EnemyAttack>()?.SetInfo(this);
		if (attackInfo != null)
		{
			attackInfo.SetInfo(this);
			attackInfo.StartPlay();
		}
		PlayAnim(EnemyAnimType.Walk);
	}

	public virtual void PlayAnim(EnemyAnimType type)
	{
		if (animator != null)
			animator.Play(type.ToString());
	}

	/// <summary>
	/// The player inside the firing fan: the enemy aims at it, and a patrolling enemy stops and
	/// fires.
	/// </summary>
	public void AttackAim()
	{
		if (die || Player.instance == null)
			return;

		if (aim != null)
		{
			aim.solver.target = Player.instance.transform;
			aim.solver.IKPositionWeight = 1;
		}

		if (attackInfo != null && attackInfo.IsMove)
			attackInfo.Fire();
	}

	public void AttackNone()
	{
		if (aim != null)
			aim.solver.IKPositionWeight = 0;
	}

	/// <summary>
	/// Fires at the scene's player (true), or lowers the weapon (false).
	/// </summary>
	public void Fire(bool fire)
	{
		var player = Player.instance;
		if (fire == false || player == null)
		{
			AttackNone();
			return;
		}

		var from = attackFirePos != null ? attackFirePos.transform.position : transform.position;
		Fire(player, (player.transform.position - from).normalized, player.transform.position);
	}

	/// <summary>
	/// Public, so other code can call it as well as Unity's trigger callbacks.
	/// The web, or the player while attacking, kills the enemy.
	/// </summary>
	public void OnTriggerEnter(Collider collider)
	{
		if (Pooler.IsPooling(collider) || CheckAttack() == false)
			return;

		var player = collider.GetComponentInParent<Player>();
		if (collider.GetComponentInParent<PlayerWeb>() == null && (player == null || player.IsAttackStart == false))
			return;

		Die(collider.transform.position, (transform.position - collider.transform.position).normalized);
	}

	private bool CheckAttack()
	{
		return die == false && playerAttackIgnore == false;
	}

	/// <summary>
	/// Virtual, so Boss can supply its own death handling; blood defaults to true.
	/// </summary>
	public virtual bool Die(Vector3 point, Vector3 dir, bool blood = true)
	{
		if (die)
			return false;

		die = true;
		Move = false;
		if (attackInfo != null)
			attackInfo.Stop();

		if (face != null)
			face.SetFace(FaceType.die);
		ChangeLayersRecursively(transform, LayerMask.NameToLayer(Layers.Dynamic));
		Throw(dir * dieForce, dieTorque);

		if (blood)
			Functions.PlayEffect(EffectManager.EffectType.Blood, point);
		SoundManager.Instance.Play(SoundType.DieEnemy);

		var stage = StageManager.Instance.GetCurrentStage();
		if (stage != null)
		{
			var index = stage.GetEnemyCount();
			stage.RemoveEnemy(this);
			UIManager.Instance.GetPlayUI.RemoveEnemy(index);
		}
		return true;
	}

	public void Attack(Player player, Vector3 hitDir, bool hit)
	{
		PlayAnim(EnemyAnimType.Attack);
		GetComponent<EnemyAttack>().Attack(player, hitDir, hit);
	}

	/// <summary>
	/// Shoots the weapon toward hitDir; false when dead, unarmed or told not to fire.
	/// </summary>
	public bool Fire(Player player, Vector3 hitDir, Vector3 hitPoint, bool fire = true)
	{
		if (die || weapon == null || fire == false)
			return false;

		PlayAnim(EnemyAnimType.Attack);
		weapon.GetComponent<Weapon>().Fire(player, hitDir);
		return true;
	}

	/// <summary>
	/// Static, so it can be called on any Transform without an Enemy instance.
	/// </summary>
	public static void ChangeLayersRecursively(Transform trans, int layer)
	{
		trans.gameObject.layer = layer;
		for (int i = 0; i < trans.childCount; i++)
			ChangeLayersRecursively(trans.GetChild(i), layer);
	}
}
