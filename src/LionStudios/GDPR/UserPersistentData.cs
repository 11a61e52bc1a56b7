/*
 * Interfaces for persisted records, keyed by collection and instance id, and for objects that
 * supply default records.
 */
namespace LionStudios.GDPR
{
	public interface IDefaultDataContainer
	{
		IPersistentData GetData();
	}
}

namespace LionStudios.GDPR
{
	public interface IPersistentData
	{
		void SaveLocal();

		string GetCollection();

		string GetInstanceId();

		bool CheckEqualGeneric(IPersistentData persistentData);

		void SetInstanceId(string instanceId);
	}
}
