// Stand-in for the Unity engine's services: Time at a fixed simulated step, a seeded Random,
// PlayerPrefs in a JSON file under Application.persistentDataPath, Resources.Load from Resources/,
// scenes through Engine's scene table, Input fed by the start's typed commands, the 2D ray cast,
// coroutine yields, Debug and Application. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time; } }
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount { get; private set; }

		/// <summary>
		/// Each frame moves time by the fixed Engine.FrameTime, not by measured wall-clock time as
		/// in Unity, so realtimeSinceStartup is simulated as well.
		/// </summary>
		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = Engine.FrameTime;
			deltaTime = Engine.FrameTime * timeScale;
			unscaledTime += unscaledDeltaTime;
			time += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = unscaledTime = 0f;
			frameCount = 0;
		}
	}

	// A seeded xorshift generator; its numbers are its own, not Unity's.
	public static class Random
	{
		[Serializable]
		public struct State
		{
			internal uint s0, s1, s2, s3;
		}

		static State st = Seed((int)DateTime.Now.Ticks);

		static State Seed(int seed)
		{
			ulong z = (ulong)(uint)seed;
			var s = new State();
			uint[] words = new uint[4];
			for (int i = 0; i < 4; i++)
			{
				z += 0x9E3779B97F4A7C15UL;
				ulong x = z;
				x = (x ^ (x >> 30)) * 0xBF58476D1CE4E5B9UL;
				x = (x ^ (x >> 27)) * 0x94D049BB133111EBUL;
				words[i] = (uint)(x ^ (x >> 31));
			}
			s.s0 = words[0]; s.s1 = words[1]; s.s2 = words[2]; s.s3 = words[3] | 1u;
			return s;
		}

		static uint Next()
		{
			uint t = st.s0 ^ (st.s0 << 11);
			st.s0 = st.s1; st.s1 = st.s2; st.s2 = st.s3;
			st.s3 = st.s3 ^ (st.s3 >> 19) ^ t ^ (t >> 8);
			return st.s3;
		}

		public static State state { get { return st; } set { st = value; } }

		public static void InitState(int seed) { st = Seed(seed); }

		public static float value { get { return Next() / (float)uint.MaxValue; } }

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return min + (int)(Next() % (uint)(max - min));
		}

		public static float Range(float min, float max) { return min + (max - min) * value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message?.ToString() ?? "Null"); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception e) { Engine.Report(e); }
		/// <summary>
		/// DrawLine and DrawRay have empty bodies in this stub and draw nothing, while Unity draws
		/// the lines in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		/// <summary>
		/// Always true in this stub, whatever the build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
	}

	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static bool dirty;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				if (store == null) Load();
				return store;
			}
		}

		internal static void Load()
		{
			store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
			dirty = false;
		}

		internal static void Flush()
		{
			if (!dirty) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
			dirty = false;
		}

		static void Remove(string key)
		{
			Data.ints.Remove(key);
			Data.floats.Remove(key);
			Data.strings.Remove(key);
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Data.floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { Remove(key); store.floats[key] = value; dirty = true; }
		public static void SetString(string key, string value) { Remove(key); store.strings[key] = value ?? ""; dirty = true; }

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Remove(key); dirty = true; }
		public static void DeleteAll() { store = new Store(); dirty = true; }
		public static void Save() { Flush(); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor, OSXEditor, LinuxPlayer }

	public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional, Unknown }

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				return Path.GetFullPath(string.IsNullOrEmpty(p) ? "savedata" : p);
			}
		}

		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		/// <summary>
		/// Fixed values in this stub: the platform is always Android, mobile is always true, the
		/// editor is always false, the version is always "1.0" and the language is always English,
		/// where Unity reports the real values.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static bool isMobilePlatform { get { return true; } }

		public static bool isEditor { get { return false; } }

		public static string version { get { return "1.0"; } }

		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }

		public static int targetFrameRate = 30;

		public static void Quit() { Engine.Quit(); }

		/// <summary>
		/// This stub only logs the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

		public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size and dpi are fixed in this stub rather than read from the device.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static float dpi { get { return 320f; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public class TextAsset : Object
	{
		public TextAsset() : this("") { }

		public TextAsset(string text) { this.text = text; bytes = System.Text.Encoding.UTF8.GetBytes(text); }

		internal TextAsset(byte[] data)
		{
			bytes = data;
			text = System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
		}

		public string text { get; private set; }

		public byte[] bytes { get; private set; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static string FindFile(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Root, path));
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == file && !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A TextAsset is read from Resources/ (any extension); a sprite, texture, font or clip is a blank
		// placeholder; a prefab is a blank placeholder object.
		public static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			if (cache.TryGetValue(key, out Object found) && found) return found;
			Object made = null;
			string file = FindFile(path);
			if (type == typeof(TextAsset) || (type == typeof(Object) && file != null))
			{
				if (file != null) made = new TextAsset(File.ReadAllBytes(file));
			}
			else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(Path.GetFileName(path), false) { isPlaceholder = true };
				made = type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
			}
			else if (type == typeof(Object))
			{
				made = new GameObject(Path.GetFileName(path), false) { isPlaceholder = true };
			}
			else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
			{
				made = (Object)Activator.CreateInstance(type);
			}
			if (made == null) return null;
			made.name = Path.GetFileName(path);
			cache[key] = made;
			return made;
		}

		/// <summary>
		/// This stub always returns an empty array, unlike Unity, which loads every asset of type T
		/// under the path.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }

		/// <summary>
		/// This stub does nothing and returns void, where Unity starts an unload and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	// -------- coroutine yields --------

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		public float waitTime;
		readonly float until;

		public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.unscaledTime + time; }

		public override bool keepWaiting { get { return Time.unscaledTime < until; } }
	}

	public class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }

		public override bool keepWaiting { get { return !predicate(); } }
	}

	public class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;

		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

		public override bool keepWaiting { get { return predicate(); } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// progress here is only ever 0 or 1, with nothing in between.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation = true;
	}

	// -------- input --------

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	// Fed by the start: a press is down in one frame and up in the next.
	public static class Input
	{
		sealed class Event
		{
			public bool mouse;
			public bool down;
			public Vector3 position;
			public KeyCode key;
		}

		static readonly Queue<Event> queue = new Queue<Event>();
		static Event current;
		static bool mouseHeld;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool multiTouchEnabled = true;

		public static Vector3 mousePosition { get; private set; }

		public static void Press(Vector3 screenPoint)
		{
			queue.Enqueue(new Event { mouse = true, down = true, position = screenPoint });
			queue.Enqueue(new Event { mouse = true, down = false, position = screenPoint });
		}

		public static void PressKey(KeyCode key)
		{
			queue.Enqueue(new Event { key = key, down = true });
			queue.Enqueue(new Event { key = key, down = false });
		}

		public static bool HasPending { get { return queue.Count > 0; } }

		internal static void BeginFrame()
		{
			current = queue.Count > 0 ? queue.Dequeue() : null;
			if (current == null) return;
			if (current.mouse)
			{
				mousePosition = current.position;
				mouseHeld = current.down;
			}
			else if (current.down) held.Add(current.key);
			else held.Remove(current.key);
		}

		internal static void Reset()
		{
			queue.Clear();
			current = null;
			mouseHeld = false;
			held.Clear();
		}

		/// <summary>
		/// Only button 0 is simulated in this stub; buttons 1 and 2 always give false.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && current != null && current.mouse && current.down; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && current != null && current.mouse && !current.down; }

		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

		public static bool GetKeyDown(KeyCode key) { return current != null && !current.mouse && current.down && current.key == key; }

		public static bool GetKeyUp(KeyCode key) { return current != null && !current.mouse && !current.down && current.key == key; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }

		/// <summary>
		/// At most one touch is reported in this stub, with fingerId always 0, and GetTouch never
		/// gives the Moved phase.
		/// </summary>
		public static int touchCount { get { return mouseHeld || (current != null && current.mouse) ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			TouchPhase phase = current != null && current.mouse ? (current.down ? TouchPhase.Began : TouchPhase.Ended) : TouchPhase.Stationary;
			return new Touch { position = mousePosition, phase = phase };
		}
	}

	public static class Physics2D
	{
		// How near a point must be to an object's position for a ray there to hit it.
		public const float HitRadius = 0.5f;

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, Mathf.Infinity, -1); }

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, -1); }

		// Hits the active object at that point whose layer is in the mask: the nearest, preferring one
		// with a collider.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			GameObject best = Engine.AllObjects()
				.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0 && !(g.GetComponents<Camera>().Length > 0))
				.Where(g => Vector2.Distance(g.transform.position, origin) <= HitRadius)
				.OrderBy(g => g.GetComponents<Collider2D>().Length > 0 ? 0 : 1)
				.ThenBy(g => Vector2.Distance(g.transform.position, origin))
				.FirstOrDefault();
			if (best == null) return new RaycastHit2D();
			return new RaycastHit2D
			{
				transform = best.transform,
				collider = best.GetComponents<Collider2D>().FirstOrDefault(),
				point = origin,
				distance = 0f
			};
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string sceneName;

		public string name { get { return sceneName; } }

		public int buildIndex { get { return Engine.SceneIndex(sceneName); } }

		/// <summary>
		/// Always true in this stub.
		/// </summary>
		public bool isLoaded { get { return true; } }
	}

	public enum LoadSceneMode { Single, Additive }

	// Loads a scene from Engine's scene table at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }

		/// <summary>
		/// The mode is ignored in this stub, so an Additive load replaces the scene as a Single
		/// load does.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.LoadScene(sceneName); }

		public static void LoadScene(int sceneBuildIndex)
		{
			string name = Engine.SceneName(sceneBuildIndex);
			if (name == null) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
			else Engine.LoadScene(name);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			Engine.LoadScene(sceneName);
			// The operation is reported as done at once even though the load waits for the end of
			// the frame, and allowSceneActivation has no effect.
			return new AsyncOperation { isDone = true };
		}

		public static Scene GetActiveScene() { return new Scene { sceneName = Engine.activeScene }; }

		public static int sceneCountInBuildSettings { get { return Engine.Scenes.Count; } }
	}
}
