// Stand-in for the Game Data Editor runtime's dictionary helpers, which the generated data classes
// use to read a record's entry (TryGet*), and to build one (ToGDEDict, Merge). A custom value is the
// key of its record, a custom list the list of their keys. Not the plugin's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameDataEditor
{
	public static class GDEExtensions
	{
		// A list read from a record: a list held in memory, or one read from JSON.
		internal static List<T> ToList<T>(object value, Func<object, T> convert)
		{
			var items = value as System.Collections.IEnumerable;
			return items == null || value is string ? null : items.Cast<object>().Select(convert).ToList();
		}

		static bool TryGet<T>(Dictionary<string, object> dict, string key, Func<object, T> convert, out T value)
		{
			value = default(T);
			object v;
			if (dict == null || key == null || !dict.TryGetValue(key, out v)) return false;
			value = convert(v);
			return true;
		}

		public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
		{
			return TryGet(dict, key, v => Convert.ToInt32(v), out value);
		}

		public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
		{
			return TryGet(dict, key, v => v as string, out value);
		}

		public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
		{
			return TryGet(dict, key, v => Convert.ToBoolean(v), out value);
		}

		public static bool TryGetIntList(this Dictionary<string, object> dict, string key, out List<int> value)
		{
			return TryGet(dict, key, v => ToList(v, Convert.ToInt32), out value);
		}

		public static bool TryGetStringList(this Dictionary<string, object> dict, string key, out List<string> value)
		{
			return TryGet(dict, key, v => ToList(v, x => x as string), out value);
		}

		public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string key, out List<T> value) where T : IGDEData
		{
			return TryGet(dict, key, v => ToList(v, x => GDEDataManager.Make<T>(x as string)), out value);
		}

		public static void Merge(this Dictionary<string, object> dict, Dictionary<string, object> other)
		{
			dict.Merge(false, other);
		}

		public static void Merge(this Dictionary<string, object> dict, bool overwrite, Dictionary<string, object> other)
		{
			foreach (KeyValuePair<string, object> pair in other)
				if (overwrite || !dict.ContainsKey(pair.Key)) dict[pair.Key] = pair.Value;
		}

		public static Dictionary<string, object> ToGDEDict(this int value, string key) { return One(key, value); }

		public static Dictionary<string, object> ToGDEDict(this bool value, string key) { return One(key, value); }

		public static Dictionary<string, object> ToGDEDict(this string value, string key) { return One(key, value); }

		public static Dictionary<string, object> ToGDEDict(this List<int> value, string key)
		{
			return One(key, value == null ? null : new List<int>(value));
		}

		public static Dictionary<string, object> ToGDEDict(this List<string> value, string key)
		{
			return One(key, value == null ? null : new List<string>(value));
		}

		public static Dictionary<string, object> ToGDEDict<T>(this T value, string key) where T : IGDEData
		{
			return One(key, value == null ? null : value.Key);
		}

		public static Dictionary<string, object> ToGDEDict<T>(this List<T> value, string key) where T : IGDEData
		{
			return One(key, value == null ? null : value.Select(x => x == null ? null : x.Key).ToList());
		}

		static Dictionary<string, object> One(string key, object value)
		{
			return new Dictionary<string, object> { { key, value } };
		}
	}
}
