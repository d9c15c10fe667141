// Stand-in for the Unity engine's assets and built-in components (sprites, textures, fonts, audio,
// Animator, ParticleSystem, renderers, Canvas, CanvasGroup, Camera, colliders). They hold their
// state (the colour, the alpha, the state last played) and draw or play nothing. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }

		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		// Reads the size from a PNG header; other data leaves the size as it was.
		public bool LoadImage(byte[] data)
		{
			// Unity also takes JPG data and loads the pixels, but here JPG data gives false and no
			// pixel is kept.
			if (data == null || data.Length < 24 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G') return false;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
		}
	}

	public class Font : Object
	{
		public int fontSize;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// This is always 0 here, while Unity gives the clip's length in seconds.
		/// </summary>
		public float length { get { return 0f; } }
	}

	public class Mesh : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class MeshRenderer : Renderer { }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 offset;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		internal float played;

		/// <summary>
		/// Only the exact name given to Play matches here, while Unity also matches the name with
		/// its layer in front.
		/// </summary>
		public bool IsName(string name) { return state == name; }

		// No clip is held here, so a state counts as one second long.
		public float normalizedTime { get { return played; } }

		public float length { get { return 1f; } }
	}

	public class Animator : Behaviour
	{
		string state = "";
		float startTime;
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;

		public void Play(string stateName) { Play(stateName, -1, 0f); }

		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			startTime = Time.time - normalizedTime;
		}

		/// <summary>
		/// The state switches at once here, while Unity blends over transitionDuration.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }

		public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { state = state, played = (Time.time - startTime) * speed };
		}

		/// <summary>
		/// Parameters are dropped, so no transition fires and the state changes only through Play
		/// or CrossFade.
		/// </summary>
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void SetInteger(string name, int value) { }
		public void SetFloat(string name, float value) { }
		public void Rebind() { }
	}

	public class RuntimeAnimatorController : Object { }

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		string last = "";

		/// <summary>
		/// This stays true until Stop, while in Unity it turns false when the clip ends.
		/// </summary>
		public bool isPlaying { get { return last != ""; } }

		public bool Play() { last = clip != null ? clip.name : "default"; return true; }

		public bool Play(string animation) { last = animation; return true; }

		public void Stop() { last = ""; }

		public bool IsPlaying(string name) { return last == name; }
	}

	public class ParticleSystem : Component
	{
		float startTime;

		public bool isPlaying { get; private set; }

		public bool isStopped { get { return !isPlaying; } }

		// Seconds played since Play.
		public float time { get { return isPlaying ? Time.time - startTime : 0f; } }

		public void Play()
		{
			if (!isPlaying) startTime = Time.time;
			isPlaying = true;
		}

		public void Play(bool withChildren) { Play(); }

		public void Stop() { isPlaying = false; }

		public void Stop(bool withChildren) { Stop(); }

		/// <summary>
		/// Unlike Unity, a pause counts as a stop here: isStopped turns true and the next Play
		/// restarts time at 0.
		/// </summary>
		public void Pause() { isPlaying = false; }

		public void Clear() { }

		public void Simulate(float t) { }

		public void Emit(int count) { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;

		/// <summary>
		/// This stays true until Stop or Pause, while in Unity it turns false when a clip that does
		/// not loop ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void Pause() { isPlaying = false; }

		public void UnPause() { isPlaying = true; }

		public void PlayOneShot(AudioClip clip) { }

		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public int sortingOrder;
		public bool overrideSorting;
		public string sortingLayerName = "Default";
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
		public bool ignoreParentGroups;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	// A screen point and a world point are the same point here.
	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = Color.black;
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public float depth;
		public int cullingMask = -1;

		// Every scene has a main camera; where none was written, one is made.
		public static Camera main
		{
			get
			{
				// Unity returns null when no camera has the MainCamera tag.
				Camera cam = FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
				if (cam != null) return cam;
				var go = new GameObject("Main Camera") { tag = "MainCamera" };
				return go.AddComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10f), Vector3.forward); }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public class GUIUtility
	{
		/// <summary>
		/// The text is held in memory only, not in the system clipboard that Unity uses.
		/// </summary>
		public static string systemCopyBuffer { get; set; } = "";
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
	}

	// Outside calls can't be made here: a WWW request is done at once, with an error and no text.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public WWW(string url)
		{
			this.url = url;
			error = "no network in the stand-in";
		}

		public string url { get; private set; }
		public bool isDone { get { return true; } }
		public string text { get { return ""; } }
		public byte[] bytes { get { return new byte[0]; } }
		public string error { get; private set; }
		public override bool keepWaiting { get { return false; } }
		public void Dispose() { }
	}

	// The Android side is absent here: a call is logged and a value call returns default.
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android call " + className + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return default(T);
		}

		public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

		public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }

		// The one value the game takes from the Android side is the activity, to call on.
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + fieldName);
			return default(T);
		}

		public T Get<T>(string fieldName) { return default(T); }

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
