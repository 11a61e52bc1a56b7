using UnityEngine;

public abstract class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T>
{
	protected static T m_Instance;
	public int InstanceID;

	/// <summary>
	/// Cached references to this component's transform and game object.
	/// </summary>
	public Transform transformS { get; private set; }

	public GameObject gameObjectS { get; private set; }

	public static T instance
	{
		get { return default; }
	}

	private static bool canCreate;

	public virtual void Awake()
	{
	}

	protected virtual void Init()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	private void OnApplicationQuit()
	{
	}

	/// <summary>
	/// Lets callers check for a live instance without going through the instance getter.
	/// </summary>
	public static bool IsInstance()
	{
		return default;
	}
}
