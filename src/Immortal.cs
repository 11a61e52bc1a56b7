using UnityEngine;

/// <summary>
/// A singleton object made on first use that lives for the whole run, across scene loads.
/// </summary>
public abstract class Immortal<T> : MonoBehaviourSingleton<T> where T : Immortal<T>
{
	public override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
}
