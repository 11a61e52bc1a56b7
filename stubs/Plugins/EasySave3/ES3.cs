// Stand-in for Easy Save 3 (Moodkie), written from the game's callers. It really saves: each file path holds one JSON
// object mapping keys to values (Newtonsoft.Json); a relative path is read against Application.persistentDataPath.
// Like Easy Save, it stores public fields, public properties with a setter and the private fields marked [SerializeField];
// loading replaces (does not add to) the lists a new object starts with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine;

public static class ES3
{
	static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
		{ ContractResolver = new UnityContractResolver(), ObjectCreationHandling = ObjectCreationHandling.Replace });

	public static void Save<T>(string key, T value, string filePath)
	{
		var data = Read(filePath);
		data[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer);
		string path = PathOf(filePath);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, data.ToString(Formatting.Indented));
	}

	/// <summary>The stored value, or defaultValue when the file or the key is absent.</summary>
	public static T Load<T>(string key, string filePath, T defaultValue)
	{
		var data = Read(filePath);
		return data.TryGetValue(key, out var token) ? token.ToObject<T>(serializer) : defaultValue;
	}

	public static void DeleteKey(string key, string filePath)
	{
		var data = Read(filePath);
		if (data.Remove(key))
			File.WriteAllText(PathOf(filePath), data.ToString(Formatting.Indented));
	}

	static string PathOf(string filePath)
	{
		return Path.IsPathRooted(filePath) ? filePath : Path.Combine(Application.persistentDataPath, filePath);
	}

	static JObject Read(string filePath)
	{
		string path = PathOf(filePath);
		return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
	}

	/// <summary>Unity's own value types (Vector3, Color...) by their public fields only; other types also by their
	/// [SerializeField] private fields.</summary>
	class UnityContractResolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type objectType)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			if (objectType.Assembly == typeof(Vector3).Assembly)
				return new List<MemberInfo>(objectType.GetFields(BindingFlags.Instance | BindingFlags.Public));
			var members = base.GetSerializableMembers(objectType);
			for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(all | BindingFlags.DeclaredOnly))
					if (!f.IsPublic && f.IsDefined(typeof(SerializeField), true)) members.Add(f);
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			var p = base.CreateProperty(member, memberSerialization);
			if (member is FieldInfo f && f.IsDefined(typeof(SerializeField), true)) p.Readable = p.Writable = true;
			if (member is PropertyInfo pi && !pi.CanWrite) p.Ignored = true;
			return p;
		}
	}
}
