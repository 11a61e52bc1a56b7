// Stand-in for Final IK (RootMotion), written from the game's callers. No pose is solved: the components and their
// solvers keep the targets, weights and offsets the game sets. The bones (e.g. rightHandEffector.bone) are serialized
// references, set by whoever builds the character, as Final IK's editor would have filled them.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	[Serializable]
	public class IKEffector
	{
		public Transform bone;
		public Transform target;
		public Vector3 positionOffset;
	}

	[Serializable]
	public class IKSolverFullBodyBiped
	{
		public float IKPositionWeight = 1f;
		public int iterations = 4;
		public IKEffector rightHandEffector = new IKEffector();
	}

	[Serializable]
	public class IKSolverAim
	{
		public float IKPositionWeight = 1f;
		public Transform target;
		/// <summary>The transform that is aimed.</summary>
		public Transform transform;
	}

	[Serializable]
	public class IKSolverLookAt
	{
		public float IKPositionWeight = 1f;
		public Transform target;
	}

	public class FullBodyBipedIK : MonoBehaviour
	{
		public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
	}

	public class AimIK : MonoBehaviour
	{
		public IKSolverAim solver = new IKSolverAim();
		/// <summary>Final IK poses the bones from their default; with no pose to solve here it does nothing.</summary>
		public void SolveFromDefault() { }
	}

	public class LookAtIK : MonoBehaviour
	{
		public IKSolverLookAt solver = new IKSolverLookAt();
		public void SolveFromDefault() { }
	}
}
