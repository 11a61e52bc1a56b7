using UnityEngine;

namespace LionStudios.GDPR
{
	/// <summary>
	/// Container for your own custom default data values that applies to a PersistentData class
	/// </summary>
	public class DefaultDataContainer<T>: ScriptableObject, IDefaultDataContainer 
		where T : PersistentData<T>, new() 
	{
		
		public const string DefaultPlayerDataPath = "DefaultPlayerData";
		
		public T data;
		
		public IPersistentData GetData() {
			return data;
		}
	}
}
