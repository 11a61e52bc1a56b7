/*
 * Drives an enemy's aim and look-at IK in LateUpdate: it turns the aim solver's transform toward
 * lookAtTarget, eases both IK weights, then drops the aim weight to zero when that transform is
 * nearer than minAimDistance. Pose runs before LimitAimTarget, so the drop wins for that frame.
 */
using UnityEngine;
using RootMotion.FinalIK;

public class EnemyLookat : MonoBehaviour
{
    [Tooltip("Reference to the AimIK component.")]
    public AimIK aim;
    [Tooltip("Reference to the LookAtIK component.")]
    public LookAtIK lookAt;
    [Tooltip("At what distance should I just stop aiming and look at the target?")]
    public float minAimDistance;

    public GameObject lookAtTarget;

    // Use this for initialization
    void Start()
    {
        // Fix for the first updates
        if (aim != null)
        {
            aim.solver.IKPositionWeight = 0f;
            aim.SolveFromDefault();
        }

        if (lookAt != null)
        {
            lookAt.solver.IKPositionWeight = 0f;
            lookAt.SolveFromDefault();
        }
    }

    void LateUpdate()
    {
        if (lookAt != null)
        {
            lookAt.solver.target = null;
        }

        if (lookAt != null)
        {
            aim.solver.transform.LookAt(lookAtTarget.transform);
        }

        Pose();
        LimitAimTarget();

        if (Input.GetKeyDown(KeyCode.M))
        {
            aim.enabled = !aim.enabled;
        }
    }

    void Pose()
    {
        bool dontAim = aim.enabled == false;
        // Lerping by deltaTime times 4 eases toward the goal: at 60 frames a second each frame
        // closes about 6.7% of the remaining gap.
        var IKweight = Mathf.Lerp(aim.solver.IKPositionWeight, dontAim ? 0f : 1f, Time.deltaTime * 4f);
        aim.solver.IKPositionWeight = IKweight;

        if (lookAt != null)
        {
            var targetDistance = Vector3.Distance(aim.solver.transform.position, transform.position);
            var LookAtWeight = Mathf.Lerp(lookAt.solver.IKPositionWeight, (dontAim == false && targetDistance > 1) ? 1f : 0f, Time.deltaTime * 4f);

            // With aim off, the look-at weight follows the aim weight down; with aim on, it heads
            // to 1 only while the aim transform is over one unit from this object.
            lookAt.solver.IKPositionWeight = dontAim ? IKweight : LookAtWeight;
        }
    }

    void LimitAimTarget()
    {
        //목표 지점에 가까워지면 aim을 해제
        if (aim != null && aim.solver.target != null)
        {
            var targetDistance = Vector3.Distance(aim.solver.transform.position, transform.position);

            if (aim.solver.target == null || targetDistance < minAimDistance)
                aim.solver.IKPositionWeight = 0;
        }
    }
}
