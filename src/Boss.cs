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

	[SerializeField]
	private float waitTime;

	[SerializeField]
	private float flyTime;

	private float magnitude;

	private int currentPathNo;

	private int currentPointNo;

	private bool bezierFollow;

	private EnemyAnimType animType;

	[SerializeField]
	private Vector3 hitForce;

	/// <summary>
	/// The HP slots left; each hit empties one.
	/// </summary>
	private int hp = 3;

	/// <summary>
	/// Hits are ignored until this time, while the last one still throws the boss.
	/// </summary>
	private float hitEndTime;

	protected override void Awake()
	{
		base.Awake();
		isBoss = true;
	}

	/// <summary>
	/// The paths are laid out around the boss as placed, so they stay where they are while it flies.
	/// The fight begins with the intro; when it is done, the HP slots show and the first path starts.
	/// </summary>
	public override void StartPlay()
	{
		foreach (var path in bezierPaths)
			path.transform.SetParent(transform.parent, true);

		enemyRotation.enabled = true;
		UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.PLAY_BOSS_INTRO, messageProcess = () =>
		{
			UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.CLEAR_BOSS_INTRO });
			SetHP(hp, () => { });
			currentPathNo = 0;
			PathFollowStart();
		} });
	}

	private void Update()
	{
		if (bezierFollow == false || die)
			return;

		var path = bezierPaths[currentPathNo];
		magnitude += moveSpeed * Time.deltaTime;
		path.GetBezierPosition(gameObject, ref currentPointNo, ref magnitude);

		if (currentPointNo >= path.GetBezierPointCount() && magnitude >= 0.5f)
			PathFollowEnd();
	}

	/// <summary>
	/// A hit empties one HP slot and knocks the boss onto its next path; the hit that empties the
	/// last slot kills it.
	/// </summary>
	public override bool Die(Vector3 point, Vector3 dir, bool blood = true)
	{
		if (die || Time.time < hitEndTime)
			return false;

		hp--;
		if (hp <= 0)
		{
			bezierFollow = false;
			SetHP(0, () => { });
			SoundManager.Instance.Play(SoundType.DieBoss);
			return base.Die(point, dir, blood);
		}

		hitEndTime = Time.time + flyTime + waitTime;
		bezierFollow = false;
		PlayAnim(EnemyAnimType.Down);
		transform.position += hitForce;
		Functions.PlayEffect(EffectManager.EffectType.Hit, point);
		SoundManager.Instance.Play(SoundType.HitBox);

		SetHP(hp, () => this.ExecuteDelay(() =>
		{
			currentPathNo = Mathf.Min(currentPathNo + 1, bezierPaths.Length - 1);
			PathFollowStart();
		}, flyTime));
		return true;
	}

	/// <summary>
	/// Starts the current path from its first point, whose actions run at once.
	/// </summary>
	public void PathFollowStart()
	{
		var path = bezierPaths[currentPathNo];
		path.SetBezierPath();
		magnitude = 0;
		currentPointNo = 0;
		path.PointExecute(0, gameObject);
		bezierFollow = true;
	}

	public void PathFollowEnd()
	{
		bezierFollow = false;
		PlayAnim(EnemyAnimType.Stand);
	}

	/// <summary>
	/// This override replaces Enemy.PlayAnim for bosses.
	/// </summary>
	public override void PlayAnim(EnemyAnimType type)
	{
		animType = type;
		base.PlayAnim(type);
	}

	public void ChangeSpeed(float speed)
	{
		moveSpeed = speed;
	}

	public void ChangeRotation(RotateDirection direction, bool direct)
	{
		enemyRotation.SetDireiction(direction, direct);
	}

	public void ChangeAttackInfo(EnemyAttackInfo enemyAttackInfo)
	{
		attackInfo = enemyAttackInfo;
		attackInfo.SetInfo(this);
		attackInfo.StartPlay();
	}

	/// <summary>
	/// The play screen shows the HP slots through the boss message, then runs next.
	/// </summary>
	private void SetHP(int hp, System.Action next)
	{
		UIMessageProcess.Instance.ProcessMessage(new UIMessage { messageID = UIMessageDefine.SHOW_BOSS_HPUI, data = hp, messageProcess = next });
	}

	private enum BossMoveState
	{
		Idle = 0,
		Move = 1
	}
}
