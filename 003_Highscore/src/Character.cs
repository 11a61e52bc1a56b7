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

	public Animator GetAnimator
	{
		get
		{
			return null;
		}
	}

	/// <summary>
	/// Virtual so that Enemy and Boss can replace it.
	/// </summary>
	protected virtual void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void ResetState()
	{
	}

	public void Throw(Vector3 dir, Vector3 torque)
	{
	}

	public void EnableDB(bool enable)
	{
	}
}
