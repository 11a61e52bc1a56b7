/*
 * Reacts to a trigger contact from an object tagged "Player" by handing that collider to
 * StartBreak. Awake first switches the attached BoxCollider to a solid, non-trigger collider.
 */
using UnityEngine;

/// <summary>
/// 플레이어에 의해서 깨지는 물체
/// </summary>
public partial class StageObject_PlayerUnbreakable : MonoBehaviour
{
    [SerializeField] GameObject normal; //보통 상태

    [SerializeField] float force;       //충격의 세기
    [SerializeField] float forceAdd;    //충격의 세기 계산

    Rigidbody[] rigidbodies;

    void Awake()
    {
        BoxCollider boxCollider = GetComponent<BoxCollider>();

        boxCollider.isTrigger = false;
    }

    void OnTriggerEnter(Collider other)
    {
        // The string comparison is exact and case-sensitive, so only colliders tagged exactly
        // Player reach StartBreak.
        if (other.tag == "Player")
        {
            // Both points are raised above their pivots, this one by 0.91 units and the other by
            // 1, before the signed angle around the up axis is taken.
            Vector3 centerP = new Vector3(transform.position.x, transform.position.y + 0.91f, transform.position.z);
            Vector3 centerO = new Vector3(other.transform.position.x, other.transform.position.y + 1f, other.transform.position.z);

            float angle = Vector3.SignedAngle(centerP, centerO, Vector3.up);

                StartBreak(other);
        }
    }
}
