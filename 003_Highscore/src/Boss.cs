using DigitalOpus.MB.Core;
using ProCore.Common;
using UnityEngine;

/// <summary>
/// Boss is an Enemy, so it keeps the hit, attack and death members and overrides Awake, StartPlay,
/// Die and PlayAnim.
/// </summary>
public class Boss : Enemy
{
	[SerializeField]
	[Space]
	private EnemyRotation enemyRotation;

	[SerializeField]
	private BezierPath[] bezierPaths;

	private float moveSpeed;

	private float waitTime;

	private float flyTime;

	private float magnitude;

	private int currentPathNo;

	private int currentPointNo;

	private bool bezierFollow;

	private EnemyAnimType animType;

	private Vector3 hitForce;

	protected override void Awake()
	{
	}

	public override void StartPlay()
	{
	}

	private void Update()
	{
	}

	public override bool Die(Vector3 point, Vector3 dir, bool blood = true)
	{
		return default(bool);
	}

	public void PathFollowStart()
	{
	}

	public void PathFollowEnd()
	{
	}

	/// <summary>
	/// This override replaces Enemy.PlayAnim for bosses.
	/// </summary>
	public override void PlayAnim(EnemyAnimType type)
	{
	}

	public void ChangeSpeed(float speed)
	{
	}

	public void ChangeRotation(RotateDirection direction, bool direct)
	{
	}

	public void ChangeAttackInfo(EnemyAttackInfo enemyAttackInfo)
	{
	}

	private enum BossMoveState
	{
		Idle = 0,
		Move = 1
	}
}
