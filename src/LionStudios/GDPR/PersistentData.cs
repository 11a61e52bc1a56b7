using UnityEngine;

namespace LionStudios.GDPR
{
	/// <summary>
	/// Data saved locally under its collection (the class name) and instance id. A new instance starts from the
	/// DefaultDataContainer asset's values when one is in Resources, else from the class's own defaults.
	/// </summary>
	public class PersistentData<T> : IPersistentData where T : PersistentData<T>, new()
	{
		private string _InstanceId = "local";

		public static T Load(string instanceId = "local")
		{
			T defaults = new T();
			IDefaultDataContainer container = Resources.Load(DefaultDataContainer<T>.DefaultPlayerDataPath) as IDefaultDataContainer;
			if (container != null && container.GetData() is T data)
			{
				defaults = (T)data.MemberwiseClone();
			}
			defaults.SetInstanceId(instanceId);
			T loaded = ES3.Load<T>(instanceId, defaults.FilePath, defaults);
			loaded.SetInstanceId(instanceId);
			return loaded;
		}

		private string FilePath
		{
			get { return "PersistentData/" + GetCollection() + ".es3"; }
		}

		public void SaveLocal()
		{
			ES3.Save<T>(_InstanceId, (T)this, FilePath);
		}

		public string GetCollection()
		{
			return typeof(T).Name;
		}

		public string GetInstanceId()
		{
			return _InstanceId;
		}

		public bool CheckEqualGeneric(IPersistentData persistentData)
		{
			return persistentData is T && persistentData.GetInstanceId() == _InstanceId;
		}

		public void SetInstanceId(string instanceId)
		{
			_InstanceId = instanceId;
		}
	}
}
