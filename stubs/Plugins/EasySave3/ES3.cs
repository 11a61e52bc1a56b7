// Stand-in for Easy Save 3 (Moodkie), written from the game's callers. It really saves: each file path holds one JSON
// object mapping keys to values (Newtonsoft.Json, public fields and properties); a relative path is read against
// Application.persistentDataPath. Loading replaces (does not add to) the lists a new object starts with.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
	static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
		{ ObjectCreationHandling = ObjectCreationHandling.Replace });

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
}
