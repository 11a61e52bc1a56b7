/*
 * Gives a component class one shared instance, found in the scene or created on first access,
 * until the application starts quitting.
 */
using UnityEngine;

public abstract class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T>
{
	protected static T m_Instance;
	public int InstanceID;

	public Transform transformS { get; private set; }

	public GameObject gameObjectS { get; private set; }

	public static T Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = FindObjectOfType<T>();
				// canCreate turns false on quit, so late access then returns null instead of
				// spawning an object.
				if (m_Instance == null && canCreate)
					m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return m_Instance;
		}
	}

	private static bool canCreate = true;

	public virtual void Awake()
	{
		if (m_Instance != null && m_Instance != this)
		{
			// Only the duplicate component is destroyed; its GameObject stays.
			Destroy(this);
			return;
		}
		m_Instance = (T)this;
		transformS = transform;
		gameObjectS = gameObject;
		InstanceID = GetInstanceID();
		Init();
	}

	protected virtual void Init()
	{
	}

	protected virtual void OnDestroy()
	{
		if (m_Instance == this)
			m_Instance = null;
	}

	private void OnApplicationQuit()
	{
		canCreate = false;
	}

	public static bool IsInstance()
	{
		return m_Instance != null;
	}
}
