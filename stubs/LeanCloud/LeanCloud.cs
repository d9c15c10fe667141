// Stand-in for the LeanCloud storage SDK: objects are saved to and found in a local store folder
// (the setting LEANCLOUD_STORE, default leancloud/ in the working folder), one JSON file per class;
// a sign-up records a user; a requested SMS code is written to the log and only that code verifies.
// Every call is done when it returns, and a continuation runs at once on the caller's thread, as
// the game's callbacks touch Unity objects. Not LeanCloud's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace LeanCloud
{
	// A task that is complete when it is returned; ContinueWith runs the continuation at once.
	public class AVTask<T> : Task<T>
	{
		internal AVTask(Func<T> work) : base(work)
		{
			RunSynchronously();
		}

		public new Task ContinueWith(Action<Task<T>> continuationAction)
		{
			try
			{
				continuationAction(this);
				return CompletedTask;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return FromException(e);
			}
		}
	}

	public class AVException : Exception
	{
		public AVException(string message) : base(message) { }
	}

	public static class AVClient
	{
		static Action<string> httpLog;

		public static void HttpLog(Action<string> trace) { httpLog = trace; }

		internal static void Trace(string request) { httpLog?.Invoke(request); }
	}

	// The store: a file of rows for each class, in the order they were first saved.
	static class Store
	{
		static string Folder
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("LEANCLOUD_STORE");
				return Path.GetFullPath(string.IsNullOrEmpty(p) ? "leancloud" : p);
			}
		}

		static string FileOf(string className) { return Path.Combine(Folder, className + ".json"); }

		internal static List<Dictionary<string, object>> Load(string className)
		{
			string file = FileOf(className);
			if (!File.Exists(file)) return new List<Dictionary<string, object>>();
			return JsonSerializer.Deserialize<List<Dictionary<string, JsonElement>>>(File.ReadAllText(file))
				.Select(row => row.ToDictionary(kv => kv.Key, kv => Plain(kv.Value))).ToList();
		}

		internal static void Write(string className, List<Dictionary<string, object>> rows)
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllText(FileOf(className), JsonSerializer.Serialize(rows));
		}

		// A value as it is stored: numbers, text and flags as they are, anything else as its text.
		internal static object Encode(object value) { return value == null || value is IConvertible ? value : value.ToString(); }

		internal static bool Same(object a, object b) { return JsonSerializer.Serialize(Encode(a)) == JsonSerializer.Serialize(Encode(b)); }

		static object Plain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}

	public class AVObject : IEnumerable<KeyValuePair<string, object>>
	{
		internal readonly string className;
		internal Dictionary<string, object> fields = new Dictionary<string, object>();

		public AVObject(string className) { this.className = className; }

		public string ObjectId { get { return Get<string>("objectId"); } }

		public DateTime? UpdatedAt
		{
			get { return this["updatedAt"] is string s ? DateTime.Parse(s, null, System.Globalization.DateTimeStyles.RoundtripKind) : (DateTime?)null; }
		}

		// A field not held reads as null.
		public object this[string key]
		{
			get { return fields.TryGetValue(key, out object v) ? v : null; }
			set { fields[key] = value; }
		}

		public void Add(string key, object value) { fields.Add(key, value); }

		public bool ContainsKey(string key) { return fields.ContainsKey(key); }

		public T Get<T>(string key)
		{
			object v = this[key];
			return v == null ? default(T) : (T)Convert.ChangeType(v, typeof(T));
		}

		// Writes the object to its class's file: a new row the first time, the same row after.
		public AVTask<bool> SaveAsync()
		{
			return new AVTask<bool>(() =>
			{
				Save();
				return true;
			});
		}

		internal void Save()
		{
			List<Dictionary<string, object>> rows = Store.Load(className);
			if (ObjectId == null) fields["objectId"] = Guid.NewGuid().ToString("N").Substring(0, 24);
			fields["updatedAt"] = DateTime.Now.ToString("o");
			AVClient.Trace("save " + className + " " + ObjectId);
			var row = fields.ToDictionary(kv => kv.Key, kv => Store.Encode(kv.Value));
			int i = rows.FindIndex(r => ObjectId.Equals(r["objectId"]));
			if (i < 0) rows.Add(row);
			else rows[i] = row;
			Store.Write(className, rows);
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return fields.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class AVQuery<T> where T : AVObject
	{
		readonly string className;
		readonly Dictionary<string, object> where = new Dictionary<string, object>();

		public AVQuery(string className) { this.className = className; }

		public IDictionary<string, object> Condition { get { return where; } }

		public AVQuery<T> WhereEqualTo(string key, object value)
		{
			where[key] = value;
			return this;
		}

		// The saved objects of the class whose fields equal every condition, oldest first.
		public AVTask<IEnumerable<T>> FindAsync()
		{
			return new AVTask<IEnumerable<T>>(() =>
			{
				AVClient.Trace("find " + className + " " + JsonSerializer.Serialize(where));
				return Each(Store.Load(className)
					.Where(row => where.All(c => row.TryGetValue(c.Key, out object v) && Store.Same(v, c.Value)))
					.Select(row => (T)new AVObject(className) { fields = row })
					.ToList());
			});
		}

		// As the game's code reads a result, Current is null when nothing was found.
		static IEnumerable<T> Each(List<T> found)
		{
			foreach (T o in found) yield return o;
		}
	}

	public class AVUser : AVObject
	{
		public AVUser() : base("_User") { }

		public string Username { set { this["username"] = value; } }

		public string Password { set { this["password"] = value; } }

		public string Email { set { this["email"] = value; } }

		// Records the user; a name already taken fails.
		public AVTask<bool> SignUpAsync()
		{
			return new AVTask<bool>(() =>
			{
				if (Store.Load(className).Any(row => Store.Same(row.GetValueOrDefault("username"), this["username"])))
					throw new AVException("Username has already been taken.");
				Save();
				return true;
			});
		}
	}

	public static class AVCloud
	{
		static readonly Dictionary<string, string> codes = new Dictionary<string, string>();
		static readonly System.Random random = new System.Random();

		// Sends a six-digit code: here it is written to the log.
		public static AVTask<bool> RequestSMSCodeAsync(string mobilePhoneNumber)
		{
			return new AVTask<bool>(() =>
			{
				string code = random.Next(1000000).ToString("D6");
				codes[mobilePhoneNumber] = code;
				AVClient.Trace("requestSmsCode " + mobilePhoneNumber);
				Debug.Log("SMS to " + mobilePhoneNumber + ": your verification code is " + code);
				return true;
			});
		}

		// Only the code last sent to that number verifies, once.
		public static AVTask<bool> VerifySmsCodeAsync(string code, string mobilePhoneNumber)
		{
			return new AVTask<bool>(() =>
			{
				AVClient.Trace("verifySmsCode " + mobilePhoneNumber);
				if (!codes.TryGetValue(mobilePhoneNumber, out string sent) || sent != code)
					throw new AVException("Invalid SMS code.");
				codes.Remove(mobilePhoneNumber);
				return true;
			});
		}
	}
}

namespace LeanCloud.Storage
{
	class Marker { }
}

namespace LeanCloud.Realtime
{
	class Marker { }
}
