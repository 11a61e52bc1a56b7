/*
 * Moves an enemy back and forth along its model's local x between two limits, pausing at each end
 * with its attack range shown before turning round, and lets other code cut the patrol short to
 * fire. SetInfo must supply the enemy before StartPlay, because the patrol coroutine reads it at
 * once. The patrol also finds or builds the range object that SetAttackRange later toggles. The
 * sign of moveSpeed doubles as the current heading, and IsMove reports true while patrolCo is
 * held. Fire stops the patrol first, and for bows it then starts polling the sniper aim.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using RootMotion.FinalIK;

public class EnemyAttackInfo : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed;
    [SerializeField]
    private float moveLeftRange;
    [SerializeField]
    private float moveRightRange;
    [SerializeField]
    private float stopTime;
    [SerializeField]
    private WeaponType weaponType;

    [SerializeField]
    private float fireDegree;
    [SerializeField]
    private float fireRange;
    [SerializeField]
    private float fireDistance;
    [SerializeField]
    private FireType fireType;

    private Enemy enemy;
    private Coroutine patrolCo;
    private Coroutine checkDrop;

    private EnemyAttackRange rifleRange;
    private SniperTrajectory sniperRange;

    private EnemyLookat LookAt;

    public bool IsMove { get { return patrolCo != null; } }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetInfo(Enemy e)
    {
        enemy = e;
    }

    public void StartPlay()
    {
        patrolCo = StartCoroutine(Patrol());
    }

    /// <summary>
    /// Picks the range object by weapon type, so Patrol must have run first, since that is where
    /// sniperRange and rifleRange get filled in.
    /// </summary>
    void SetAttackRange(bool enable)
    {
        if (weaponType == WeaponType.Bow)
            sniperRange.gameObject.SetActive(enable);
        else
            rifleRange.gameObject.SetActive(enable);
    }

    IEnumerator Patrol()
    {
        if (LookAt == null)
            LookAt = GetComponent<EnemyLookat>();

        enemy.Move = true;
        // Dir takes the signed speed, so a positive moveSpeed heads toward moveRightRange first.
        enemy.Dir = moveSpeed;
        
        if (weaponType == WeaponType.Bow)
        {
            sniperRange = enemy.GetComponentInChildren<SniperTrajectory>();
            LookAt.aim = enemy.aim;
            LookAt.lookAt = enemy.lookAtik;
            LookAt.minAimDistance = 1.0f;
        }
        else
        {
            // The fan is a child of the enemy, or made from the shared prefab; it learns its owner
            // and shape once.
            if (rifleRange == null)
            {
                rifleRange = GetComponentInChildren<EnemyAttackRange>(true);
                if (rifleRange == null)
                    rifleRange = Instantiate(PrefabReference.Instance.enemyAttackRange, transform).GetComponent<EnemyAttackRange>();
                rifleRange.SetOwner(enemy);
                rifleRange.SetProperty(transform.eulerAngles.y, fireDegree, fireDistance);
            }
            enemy.aim.solver.IKPositionWeight = 0;
            enemy.lookAtik.solver.IKPositionWeight = 0;
        }

        SetAttackRange(false);

        while (enemy.IsDie == false)
        {
            //여기서 x 방향 체크
            if(enemy.Model.transform.localPosition.x >= moveRightRange && moveSpeed > 0)
            {
                enemy.Move = false;
                SetAttackRange(true);
                yield return new WaitForSeconds(stopTime);
                //여기 공격

                if (patrolCo != null)
                {
                    //공격 중 돌발상황을 대비해 - 공격 범위로 인하여 코루틴이 끊기는 현상 제거
                    enemy.Move = true;
                    // Negating the speed both reverses travel and disarms this branch: moveSpeed 2
                    // at the right limit becomes -2, so only the left-limit branch can trigger
                    // next, even though the model still sits past the right limit.
                    moveSpeed = -moveSpeed;
                    enemy.Dir = moveSpeed;
                    enemy.Fire(false);

                    SetAttackRange(false);
                }
            }
            else if (enemy.Model.transform.localPosition.x <= moveLeftRange && moveSpeed < 0)
            {
                enemy.Move = false;
                SetAttackRange(true);
                yield return new WaitForSeconds(stopTime);
                //여기 공격

                if (patrolCo != null)
                {
                    //공격 중 돌발상황을 대비해
                    enemy.Move = true;
                    moveSpeed = -moveSpeed;
                    enemy.Dir = moveSpeed;
                    enemy.Fire(false);

                    SetAttackRange(false);
                }
            }

            // Waits one frame between checks, and the loop ends only when the enemy dies.
            yield return null;
        }
    }

    public void Fire()
    {
        // Stopping first ends the patrol coroutine, so a pending pause cannot finish and hide the
        // range again after this shot.
        Stop();
        SetAttackRange(true);
        enemy.Fire(true);

        if(weaponType == WeaponType.Bow)
        {
            StartCoroutine(CheckDrop());
        }
    }

    public void Stop()
    {
        if(patrolCo != null)
        {
            StopCoroutine(patrolCo);
            patrolCo = null;
        }
        enemy.Move = false;
    }

    IEnumerator CheckDrop()
    {
        // If the sniper aim is not held when this starts, the coroutine ends after one frame.
        // Otherwise it checks every two seconds until the hold is released.
        if (sniperRange.isMouseStop)
        {
            while (sniperRange.isMouseStop)//player가 계속 위치만 잡고 있으면 계속 구르는데 위치 바꿔서 마우스를 드래그하면 멈추기는 함
            {
                Debug.Log("트랙킹함");
                yield return new WaitForSeconds(2f);
            }
            Debug.Log("트래킹 안함");
        }

        yield return null;
    }
}
