using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for ragdoll characters; Enemy derives from it and overrides Awake.
/// </summary>
public class Character : MonoBehaviour
{
	[SerializeField]
	protected GameObject character;

	[SerializeField]
	public GameObject hips;

	[SerializeField]
	public GameObject leftHand;

	[SerializeField]
	public GameObject rightHand;

	[SerializeField]
	public GameObject bodyCenter;

	[SerializeField]
	public GameObject head;

	[SerializeField]
	private MeshRenderer meshRenderer;

	/// <summary>
	/// MaterialNormal and MaterialAlpha are separate serialized arrays, both set in the inspector.
	/// </summary>
	[SerializeField]
	private Material[] MaterialNormal;

	[SerializeField]
	private Material[] MaterialAlpha;

	protected Animator animator;

	/// <summary>
	/// Only derived classes can reach this list directly.
	/// </summary>
	protected List<Rigidbody> rigidBodyList;

	private Vector3 hitOriginPos;

	private DynamicBone db;

	/// <summary>
	/// The object whose children hold the body's PlayerHitColliders; the head's is kept apart.
	/// </summary>
	[SerializeField]
	public GameObject ColliderParent;

	[SerializeField]
	public PlayerHitCollider PlayerHitColliderHead;

	[SerializeField]
	private CharacterPart[] faces;

	/// <summary>
	/// The radius the player's capsule takes for this character.
	/// </summary>
	[SerializeField]
	private float capsuleRadius = 0.5f;

	public IEnumerable<CharacterPart> Faces => faces;

	public int WebNo { get; set; }

	public Animator GetAnimator
	{
		get
		{
			return animator;
		}
	}

	/// <summary>
	/// Virtual so that Enemy and Boss can replace it.
	/// </summary>
	protected virtual void Awake()
	{
		animator = GetComponent<Animator>();
		rigidBodyList = new List<Rigidbody>(GetComponentsInChildren<Rigidbody>());
		db = GetComponentInChildren<DynamicBone>();
		ResetState();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Back to the animated pose: the bodies kinematic, the animator on, the normal materials.
	/// </summary>
	public void ResetState()
	{
		foreach (var body in rigidBodyList)
		{
			body.isKinematic = true;
			body.velocity = Vector3.zero;
		}

		animator.enabled = true;
		meshRenderer.materials = MaterialNormal;
	}

	/// <summary>
	/// Ragdoll: the animator stops, the bodies fall free and the hips and body centre are pushed
	/// and spun; the alpha materials show.
	/// </summary>
	public void Throw(Vector3 dir, Vector3 torque)
	{
		animator.enabled = false;

		foreach (var body in rigidBodyList)
			body.isKinematic = false;

		foreach (var part in new[] { hips, bodyCenter })
		{
			var body = part.GetComponent<Rigidbody>();
			body.AddForce(dir, ForceMode.Impulse);
			body.AddTorque(torque, ForceMode.Impulse);
		}

		meshRenderer.materials = MaterialAlpha;
	}

	public void EnableDB(bool enable)
	{
		if (db != null)
			db.enabled = enable;
	}

	public void UpdateCapsuleColliderRadius()
	{
		var capsule = GetComponentInParent<CapsuleCollider>();
		if (capsule != null)
			capsule.radius = capsuleRadius;
	}

	public void SetControllerCenter(Vector3 center)
	{
		var capsule = GetComponentInParent<CapsuleCollider>();
		if (capsule != null)
			capsule.center = center;
	}

	/// <summary>
	/// Puts the model back on its owner's origin in the animated pose.
	/// </summary>
	public void InitAttachTarget()
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		ResetState();
	}
}
