// Stand-in for the Game Data Editor runtime (GameDataEditor) with the game's own additions: the base
// class of the generated data classes, and the data manager. Init loads the records of
// Resources/gde_data.json (item key -> { "_gdeSchema": Schema, field: value, ... }); those are the
// defaults. Every value set since is kept in PlayerPrefs, one entry a record in the same shape, so it
// outlives a restart, and Save writes PlayerPrefs out. A custom field holds the key of another record,
// a custom list a list of keys. The whole save can be taken out as one string and put back from one
// (the cloud save), and copied aside (the backups). Not the plugin's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public abstract class IGDEData
	{
		protected string _key;

		public string Key { get { return _key; } }

		// A record loads itself as it is made: its defaults from the data file when its key is there,
		// then the values saved under its key.
		public IGDEData(string key)
		{
			_key = key;
			Dictionary<string, object> dict;
			if (GDEDataManager.Get(key, out dict)) LoadFromDict(key, dict);
			else LoadFromSavedData(key);
		}

		public string SchemaName() { return GDEDataManager.SchemaOf(GetType()); }

		public string SchemaName<T>() { return GDEDataManager.SchemaOf(typeof(T)); }

		public virtual Dictionary<string, object> SaveToDict() { return new Dictionary<string, object>(); }

		public virtual void UpdateCustomItems(bool rebuildKeyList) { }

		public virtual void LoadFromDict(string dataKey, Dictionary<string, object> dict) { }

		public virtual void LoadFromSavedData(string dataKey) { }

		public virtual void ResetAll() { }
	}

	public static class GDEDataManager
	{
		const string SchemaField = "_gdeSchema";
		const string SavedKeysPref = "GDE_SavedKeys";
		const string SavedPrefix = "GDE_Saved_";

		// The records of the data file: the defaults.
		static Dictionary<string, Dictionary<string, object>> data = new Dictionary<string, Dictionary<string, object>>();
		// The values set since, by record; each record also holds its schema.
		static Dictionary<string, Dictionary<string, object>> saved = new Dictionary<string, Dictionary<string, object>>();

		public static void Init(string filePath, bool encrypted = false)
		{
			TextAsset file = Resources.Load(filePath, typeof(TextAsset)) as TextAsset;
			if (file == null)
			{
				Debug.LogError("GDE data file not found: " + filePath);
				return;
			}
			data = ReadRecords(file.text);
			saved = new Dictionary<string, Dictionary<string, object>>();
			foreach (string key in ReadKeys(PlayerPrefs.GetString(SavedKeysPref, "[]")))
				saved[key] = ReadRecord(JsonDocument.Parse(PlayerPrefs.GetString(SavedPrefix + key, "{}")).RootElement);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}

		public static void ClearSaved()
		{
			foreach (string key in saved.Keys) PlayerPrefs.DeleteKey(SavedPrefix + key);
			PlayerPrefs.DeleteKey(SavedKeysPref);
			saved.Clear();
		}

		// The whole save as one string, in the shape of the data file.
		public static string GetSavedData()
		{
			return JsonSerializer.Serialize(saved);
		}

		// Puts back a whole save taken out by GetSavedData.
		public static void SaveByLeanCloudDData(string savedData)
		{
			ClearSaved();
			foreach (KeyValuePair<string, Dictionary<string, object>> pair in ReadRecords(savedData))
			{
				saved[pair.Key] = pair.Value;
				Write(pair.Key);
			}
			WriteKeys();
			PlayerPrefs.Save();
		}

		public static void SaveBackup()
		{
			PlayerPrefs.SetString("GDE_Backup", GetSavedData());
			PlayerPrefs.Save();
		}

		// A copy of the save as it was before a download replaces it.
		public static void SaveDownloadingBackup()
		{
			PlayerPrefs.SetString("GDE_DownloadingBackup", GetSavedData());
			PlayerPrefs.Save();
		}

		// A record made at run time (its key is not in the data file) is entered in the save with its
		// schema, so that the save holds it from then on; its values load from the save alone.
		public static void RegisterItem(string schema, string key)
		{
			if (key == null || data.ContainsKey(key) || saved.ContainsKey(key)) return;
			Record(key)[SchemaField] = schema;
			Write(key);
		}

		// Makes a record's present values its entry in the loaded data (what Get answers). Its key is
		// already entered under its schema by RegisterItem as it was made.
		public static void UpdateItem(IGDEData item, bool rebuildKeyList)
		{
			if (item == null || item.Key == null) return;
			data[item.Key] = item.SaveToDict();
		}

		public static bool Get(string key, out Dictionary<string, object> dict)
		{
			dict = null;
			return key != null && data.TryGetValue(key, out dict);
		}

		public static void ResetToDefault(string key, string field)
		{
			Dictionary<string, object> record;
			if (key != null && saved.TryGetValue(key, out record) && record.Remove(field)) Write(key);
		}

		public static int GetInt(string key, string field, int defaultVal)
		{
			object v;
			return TryGetSaved(key, field, out v) ? Convert.ToInt32(v) : defaultVal;
		}

		public static void SetInt(string key, string field, int value) { Set(key, field, value); }

		public static string GetString(string key, string field, string defaultVal)
		{
			object v;
			return TryGetSaved(key, field, out v) ? v as string : defaultVal;
		}

		public static void SetString(string key, string field, string value) { Set(key, field, value); }

		public static bool GetBool(string key, string field, bool defaultVal)
		{
			object v;
			return TryGetSaved(key, field, out v) ? Convert.ToBoolean(v) : defaultVal;
		}

		public static void SetBool(string key, string field, bool value) { Set(key, field, value); }

		public static List<int> GetIntList(string key, string field, List<int> defaultVal)
		{
			object v;
			return TryGetSaved(key, field, out v) ? GDEExtensions.ToList(v, Convert.ToInt32) : defaultVal;
		}

		public static void SetIntList(string key, string field, List<int> value)
		{
			Set(key, field, value == null ? null : new List<int>(value));
		}

		public static List<string> GetStringList(string key, string field, List<string> defaultVal)
		{
			object v;
			return TryGetSaved(key, field, out v) ? GDEExtensions.ToList(v, x => x as string) : defaultVal;
		}

		public static void SetStringList(string key, string field, List<string> value)
		{
			Set(key, field, value == null ? null : new List<string>(value));
		}

		public static T GetCustom<T>(string key, string field, T defaultVal) where T : IGDEData
		{
			object v;
			return TryGetSaved(key, field, out v) ? Make<T>(v as string) : defaultVal;
		}

		public static void SetCustom<T>(string key, string field, T value) where T : IGDEData
		{
			Set(key, field, value == null ? null : value.Key);
		}

		public static List<T> GetCustomList<T>(string key, string field, List<T> defaultVal) where T : IGDEData
		{
			object v;
			return TryGetSaved(key, field, out v) ? GDEExtensions.ToList(v, x => Make<T>(x as string)) : defaultVal;
		}

		public static void SetCustomList<T>(string key, string field, List<T> value) where T : IGDEData
		{
			Set(key, field, value == null ? null : value.Select(x => x == null ? null : x.Key).ToList());
		}

		// The schema of a generated class: GDE<Schema>Data.
		internal static string SchemaOf(Type type)
		{
			string name = type.Name;
			if (name.StartsWith("GDE")) name = name.Substring(3);
			if (name.EndsWith("Data")) name = name.Substring(0, name.Length - 4);
			return name;
		}

		// The record of that key, made from its custom field's or list's key.
		internal static T Make<T>(string key) where T : IGDEData
		{
			return key == null ? null : (T)Activator.CreateInstance(typeof(T), key);
		}

		static bool TryGetSaved(string key, string field, out object value)
		{
			value = null;
			Dictionary<string, object> record;
			return key != null && saved.TryGetValue(key, out record) && record.TryGetValue(field, out value);
		}

		static void Set(string key, string field, object value)
		{
			if (key == null) return;
			Record(key)[field] = value;
			Write(key);
		}

		// The saved record of that key, made with the schema of its entry when it has none yet.
		static Dictionary<string, object> Record(string key)
		{
			Dictionary<string, object> record;
			if (saved.TryGetValue(key, out record)) return record;
			record = new Dictionary<string, object>();
			Dictionary<string, object> entry;
			if (data.TryGetValue(key, out entry) && entry.ContainsKey(SchemaField)) record[SchemaField] = entry[SchemaField];
			saved[key] = record;
			WriteKeys();
			return record;
		}

		static void WriteKeys()
		{
			PlayerPrefs.SetString(SavedKeysPref, JsonSerializer.Serialize(saved.Keys));
		}

		static void Write(string key)
		{
			PlayerPrefs.SetString(SavedPrefix + key, JsonSerializer.Serialize(saved[key]));
		}

		static IEnumerable<string> ReadKeys(string json)
		{
			return JsonSerializer.Deserialize<List<string>>(json);
		}

		static Dictionary<string, Dictionary<string, object>> ReadRecords(string json)
		{
			var records = new Dictionary<string, Dictionary<string, object>>();
			if (string.IsNullOrWhiteSpace(json)) return records;
			foreach (JsonProperty item in JsonDocument.Parse(json).RootElement.EnumerateObject())
				records[item.Name] = ReadRecord(item.Value);
			return records;
		}

		static Dictionary<string, object> ReadRecord(JsonElement element)
		{
			var record = new Dictionary<string, object>();
			foreach (JsonProperty field in element.EnumerateObject()) record[field.Name] = ReadValue(field.Value);
			return record;
		}

		static object ReadValue(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Number:
					int i;
					if (e.TryGetInt32(out i)) return i;
					return e.GetDouble();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Array: return e.EnumerateArray().Select(ReadValue).ToList();
				default: return null;
			}
		}
	}
}
