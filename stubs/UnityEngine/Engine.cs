// Stand-in for the Unity engine's player loop: the scenes, the object lifecycle (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy), coroutines, Invoke, Destroy at the end of the frame,
// Instantiate as a deep copy, and the filling of unassigned serialized references with
// placeholders for scene content that is not here. The start (player/) drives it. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		// The scene table: each scene's name and its root objects: a Type is an object holding that
		// component, a string a blank object of that name. Both stand for scene content that is not
		// here, so they are placeholders.
		public static readonly List<KeyValuePair<string, object[]>> Scenes = new List<KeyValuePair<string, object[]>>();

		// A scene's panel: a named object holding the given components that starts hidden, as a panel
		// waiting to be shown does. Each GameObject or Transform field of that name binds to it, as
		// every reference to one panel in a scene points at the same object.
		public sealed class Panel
		{
			public readonly string Name;
			public readonly Type[] Types;
			public Panel(string name, params Type[] types) { Name = name; Types = types; }
		}

		// The listeners a scene wires to a component's UnityEvent field, by the component type and
		// the field: the method of the nearest component of the target type at or above it.
		public static readonly Dictionary<KeyValuePair<Type, string>, KeyValuePair<Type, string>> SceneEvents = new Dictionary<KeyValuePair<Type, string>, KeyValuePair<Type, string>>();

		static readonly Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();

		// Fixed sets of slots a scene holds in an array field (a list's rows made in the editor), by
		// the component type and the field: each is filled with that many placeholders, shown.
		public static readonly Dictionary<KeyValuePair<Type, string>, int> SceneSlots = new Dictionary<KeyValuePair<Type, string>, int>();

		// Of those, the ones laid out in rows: that many slots share a row object (their parent).
		public static readonly Dictionary<KeyValuePair<Type, string>, int> SceneSlotRows = new Dictionary<KeyValuePair<Type, string>, int>();

		// Of those, the ones that start hidden, for code that shows the slots it fills.
		public static readonly HashSet<KeyValuePair<Type, string>> SceneSlotsHidden = new HashSet<KeyValuePair<Type, string>>();

		// Of those, the ones whose slots hold other components than the field's element type (a
		// badge of its own kind in an array of badges): the component of each slot, in order. A
		// single field with one kind holds that component (a badge with its own rule in a badge field).
		public static readonly Dictionary<KeyValuePair<Type, string>, Type[]> SceneSlotKinds = new Dictionary<KeyValuePair<Type, string>, Type[]>();

		// Fields whose object is its owner's own (a list inside its panel, a panel it opens), never
		// another owner's: each gets a new placeholder child, shown (true) or hidden till opened.
		public static readonly Dictionary<KeyValuePair<Type, string>, bool> SceneParts = new Dictionary<KeyValuePair<Type, string>, bool>();

		// Fields holding a prefab (a list's row that the code instantiates): a blank asset, shown,
		// outside the scene, so its copies show.
		public static readonly HashSet<KeyValuePair<Type, string>> ScenePrefabs = new HashSet<KeyValuePair<Type, string>>();

		// Fields whose component sits on the object of another field of the same owner (a card's
		// item on its button): field -> that other field.
		public static readonly Dictionary<KeyValuePair<Type, string>, string> SceneSharedObjects = new Dictionary<KeyValuePair<Type, string>, string>();

		// What the editor set on the object made for a field, or on each of its slots (by index): a
		// workplace's or a mine's own kind, a panel's other component. Field -> what it sets.
		public static readonly Dictionary<KeyValuePair<Type, string>, Action<Component, int>> SceneValues = new Dictionary<KeyValuePair<Type, string>, Action<Component, int>>();
		// Fields that hold what a field of another component of the scene holds (one panel two
		// owners point at): field -> that component's type and field.
		public static readonly Dictionary<KeyValuePair<Type, string>, KeyValuePair<Type, string>> SceneSameObjects = new Dictionary<KeyValuePair<Type, string>, KeyValuePair<Type, string>>();

		// Exceptions thrown by the game's code, which Unity logs and goes on from.
		public static readonly List<Exception> Errors = new List<Exception>();

		public static bool QuitRequested { get; internal set; }

		// Whether the last frame ended by loading a scene, whose Start has not run yet.
		public static bool SceneLoaded { get; private set; }

		// Run once a frame after the coroutines, for the plugins that animate (DOTween).
		internal static event Action Ticked;

		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static string pendingScene;
		static bool building, makingScene;
		static readonly Assembly engineAssembly = typeof(Engine).Assembly;

		internal static string activeScene = "";

		// Clears everything, for a new game in the same process (tests).
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray()) DestroyNow(go);
			roots.Clear();
			routines.Clear();
			invocations.Clear();
			toDestroy.Clear();
			Errors.Clear();
			pendingScene = null;
			activeScene = "";
			QuitRequested = false;
			SceneLoaded = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Load();
			Resources.cache.Clear();
		}

		public static void Start(string firstScene)
		{
			Build(firstScene);
		}

		// One frame of the player loop.
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			SceneLoaded = false;
			foreach (Behaviour b in Behaviours().ToList())
			{
				if (!b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed)
				{
					b.started = true;
					object r = Call(b, "Start", null);
					if (r is IEnumerator e && b is MonoBehaviour mb) StartCoroutine(mb, e);
				}
			}
			foreach (Behaviour b in Behaviours().ToList())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "Update", null);
			RunInvocations();
			RunRoutines(false);
			foreach (Behaviour b in Behaviours().ToList())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Call(b, "LateUpdate", null);
			Ticked?.Invoke();
			RunRoutines(true);
			EndOfFrame();
		}

		public static void RunSeconds(float seconds)
		{
			int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		// Sends OnApplicationPause / OnApplicationFocus / OnApplicationQuit to every active behaviour.
		public static void SendApplicationMessage(string message, object value)
		{
			foreach (Behaviour b in Behaviours().ToList()) if (b.isActiveAndEnabled) Call(b, message, value);
		}

		// PlayerPrefs are written out as Unity does: on PlayerPrefs.Save and as the game quits, so what
		// the game has not saved is lost when it is stopped otherwise.
		public static void Quit()
		{
			SendApplicationMessage("OnApplicationQuit", null);
			PlayerPrefs.Flush();
			QuitRequested = true;
		}

		internal static void Log(string text) { Console.Error.WriteLine(text); }

		// -------- objects --------

		internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }

		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		internal static IEnumerable<GameObject> Roots() { return roots.ToArray(); }

		public static IEnumerable<GameObject> AllObjects()
		{
			var all = new List<GameObject>();
			foreach (GameObject r in roots.ToArray()) Walk(r.transform, all);
			return all;
		}

		static void Walk(Transform t, List<GameObject> all)
		{
			if (t.gameObject.destroyed) return;
			all.Add(t.gameObject);
			foreach (Transform c in t.children.ToArray()) Walk(c, all);
		}

		static IEnumerable<Behaviour> Behaviours()
		{
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Behaviour b) yield return b;
		}

		// A placeholder object for the scene table: a child of parent, or with no parent a prefab
		// (an asset outside the scene that Instantiate copies).
		public static GameObject Placeholder(string name, Transform parent, bool active = true)
		{
			if (parent != null) return MakePlaceholderChild(parent, name, active);
			return new GameObject(name, false) { isPlaceholder = true, activeSelfFlag = active };
		}

		internal static GameObject MakePlaceholderChild(Transform parent, string name, bool active)
		{
			var go = new GameObject(name, false);
			go.isAsset = false;
			go.isPlaceholder = true;
			go.activeSelfFlag = active;
			bool wasBuilding = building;
			building = true;
			go.transform.SetParent(parent, false);
			building = wasBuilding;
			return go;
		}

		// -------- lifecycle --------

		internal static void ComponentAdded(Component c)
		{
			// A prefab's references are filled as it is copied into a scene.
			if (!makingScene && !c.gameObject.isAsset && c is Behaviour made) FillReferences(made);
			if (building || !(c is Behaviour b) || !c.gameObject.activeInHierarchy) return;
			Awake(b);
			if (b.enabled && !b.destroyed) Enable(b);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
		{
			if (building) return;
			var list = new List<GameObject>();
			Walk(go.transform, list);
			foreach (GameObject g in list)
			{
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is Behaviour b) || b.destroyed) continue;
					if (nowActive && g.activeInHierarchy)
					{
						if (!b.awoken) Awake(b);
						if (b.enabled && !b.onEnableCalled && !b.destroyed) Enable(b);
					}
					else if (!nowActive)
					{
						if (b.onEnableCalled) Disable(b);
						StopCoroutine(b as MonoBehaviour, null, null);
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
			if (b.enabled)
			{
				if (!b.awoken) Awake(b);
				if (!b.onEnableCalled) Enable(b);
			}
			else if (b.onEnableCalled) Disable(b);
		}

		static void Awake(Behaviour b)
		{
			b.awoken = true;
			FillReferences(b);
			Call(b, "Awake", null);
		}

		static void Enable(Behaviour b)
		{
			b.onEnableCalled = true;
			Call(b, "OnEnable", null);
		}

		static void Disable(Behaviour b)
		{
			b.onEnableCalled = false;
			Call(b, "OnDisable", null);
		}

		static void Activate(GameObject go)
		{
			if (go.activeInHierarchy) HierarchyActiveChanged(go, true);
		}

		// -------- scenes --------

		internal static void LoadScene(string name) { pendingScene = name; }

		internal static string SceneName(int index)
		{
			return index >= 0 && index < Scenes.Count ? Scenes[index].Key : null;
		}

		internal static int SceneIndex(string name) { return Scenes.FindIndex(s => s.Key == name); }

		static void Build(string name)
		{
			int index = SceneIndex(name);
			if (index < 0)
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it is not in the scene table");
				return;
			}
			foreach (GameObject go in roots.ToArray())
				if (!go.keptAcrossScenes) DestroyNow(go);
			activeScene = name;
			var made = new List<GameObject>();
			building = makingScene = true;
			panels.Clear();
			foreach (object entry in Scenes[index].Value)
			{
				if (entry is Panel p)
				{
					var panel = new GameObject(p.Name) { isPlaceholder = true, activeSelfFlag = false };
					foreach (Type pt in p.Types) panel.AddComponent(pt);
					panels[p.Name] = panel;
					made.Add(panel);
					continue;
				}
				var t = entry as Type;
				var go = new GameObject(t != null ? t.Name : entry.ToString()) { isPlaceholder = true };
				if (t != null) go.AddComponent(t);
				made.Add(go);
			}
			building = makingScene = false;
			foreach (GameObject go in made)
				foreach (Component c in go.components.ToArray())
					if (c is Behaviour b) FillReferences(b);
			foreach (GameObject go in made) Activate(go);
		}

		// As a component is made (a scene's roots once they are all made), each unassigned serialized
		// reference is filled, as a scene's references are there before anything wakes: a field of
		// one of the game's own MonoBehaviours with the one object of that type there is, else with
		// a new placeholder holding it; any other field with a blank placeholder of its own. A
		// reference the game's own code both sets and tests for null is one it expects to find unset
		// (the unit whose turn it is, a lookup it caches, an object it makes on first use): Unity
		// leaves a field the scene never assigned null, and the code handles that, so it stays null.
		static void FillReferences(Behaviour owner)
		{
			Type type = owner.GetType();
			if (type.Assembly == engineAssembly) return;
			foreach (FieldInfo f in SerializedFields(type))
			{
				object current = f.GetValue(owner);
				var key = new KeyValuePair<Type, string>(f.DeclaringType, f.Name);
				// A layer mask left at nothing holds every layer: the scene's layers are not here.
				if (current is LayerMask mask && mask.value == 0) f.SetValue(owner, (LayerMask)~0);
				if (current == null && typeof(Object).IsAssignableFrom(f.FieldType) &&
					(!ManagedByCode(f) || SceneParts.ContainsKey(key) || SceneSharedObjects.ContainsKey(key) || ScenePrefabs.Contains(key) ||
					SceneSameObjects.ContainsKey(key) || SceneValues.ContainsKey(key)))
				{
					bool part = SceneParts.TryGetValue(key, out bool shown);
					object value = SceneSharedObjects.TryGetValue(key, out string holder) && type.GetField(holder)?.GetValue(owner) is Component on
						? (on.GetComponent(f.FieldType) ?? on.gameObject.AddComponent(f.FieldType))
						: ScenePrefabs.Contains(key) ? Prefab(f.Name, f.FieldType)
						: SameObject(key, f.FieldType) ?? Placeholder(owner, f.Name, SceneSlotKinds.TryGetValue(key, out Type[] kind) ? kind[0] : f.FieldType, part, null, shown);
					if (value != null) f.SetValue(owner, value);
					if (value is Component made && SceneValues.TryGetValue(key, out Action<Component, int> set)) set(made, 0);
				}
				else if (current is Array a && a.Length == 0 && SceneSlots.TryGetValue(key, out int count))
				{
					Array slots = Array.CreateInstance(f.FieldType.GetElementType(), count);
					SceneSlotRows.TryGetValue(key, out int perRow);
					Transform row = owner.transform;
					for (int i = 0; i < count; i++)
					{
						if (perRow > 0 && i % perRow == 0) row = MakePlaceholderChild(owner.transform, f.Name + "Row" + i / perRow, true).transform;
						Type kind = SceneSlotKinds.TryGetValue(key, out Type[] kinds) ? kinds[i] : f.FieldType.GetElementType();
						object slot = Placeholder(owner, f.Name + i, kind, true, row, !SceneSlotsHidden.Contains(key));
						slots.SetValue(slot, i);
						if (slot is Component made && SceneValues.TryGetValue(key, out Action<Component, int> set)) set(made, i);
					}
					f.SetValue(owner, slots);
				}
				else if (current == null && f.FieldType == typeof(Events.UnityEvent) && SceneEvents.TryGetValue(new KeyValuePair<Type, string>(f.DeclaringType, f.Name), out KeyValuePair<Type, string> call))
				{
					var e = new Events.UnityEvent();
					e.AddListener(() =>
					{
						for (Transform t = owner.transform; t != null; t = t.parent)
						{
							Component target = t.gameObject.Find(call.Key);
							if (target == null) continue;
							Call(target, call.Value, null);
							break;
						}
					});
					f.SetValue(owner, e);
				}
			}
		}

		// As a component is made, its serialized arrays, lists and strings are there, empty, as
		// Unity's serializer leaves them, whether or not the object is active.
		internal static void FillDefaults(Component c)
		{
			Type type = c.GetType();
			if (type.Assembly == engineAssembly) return;
			foreach (FieldInfo f in SerializedFields(type))
			{
				if (f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft == typeof(string)) f.SetValue(c, "");
			}
		}

		// The objects a reference made for this scene may point at, active ones first (a hidden
		// placeholder stands in for content not here). A placeholder inside an object kept from an
		// earlier scene stands for that scene's content, which no other scene's object points at.
		static IEnumerable<GameObject> SceneObjects()
		{
			foreach (bool active in new[] { true, false })
				foreach (GameObject root in roots.ToArray())
				{
					if (root.destroyed) continue;
					var all = new List<GameObject>();
					Walk(root.transform, all);
					foreach (GameObject o in all)
						if (o.activeInHierarchy == active && !(o.isPlaceholder && o != root && root.keptAcrossScenes)) yield return o;
				}
		}

		static object SameObject(KeyValuePair<Type, string> key, Type ft)
		{
			if (!SceneSameObjects.TryGetValue(key, out KeyValuePair<Type, string> other)) return null;
			Component holder = SceneObjects().SelectMany(g => g.components).FirstOrDefault(c => other.Key.IsInstanceOfType(c) && !c.destroyed);
			if (holder == null || !(other.Key.GetField(other.Value)?.GetValue(holder) is Component on)) return null;
			if (ft == typeof(GameObject)) return on.gameObject;
			return typeof(Transform).IsAssignableFrom(ft) ? on.transform : (object)on.GetComponent(ft);
		}

		static object Prefab(string name, Type ft)
		{
			var go = new GameObject(name, false) { isPlaceholder = true };
			if (ft == typeof(GameObject)) return go;
			return typeof(Transform).IsAssignableFrom(ft) ? go.transform : (object)go.GetComponent(ft);
		}

		static object Placeholder(Behaviour owner, string name, Type ft, bool fresh = false, Transform parent = null, bool shown = false)
		{
			Transform at = parent ?? owner.transform;
			if (!fresh && panels.TryGetValue(name, out GameObject shared) && !shared.destroyed && (ft == typeof(GameObject) || ft == typeof(Transform)))
				return ft == typeof(GameObject) ? (object)shared : shared.transform;
			if (ft == typeof(GameObject)) return MakePlaceholderChild(at, name, shown);
			if (typeof(Transform).IsAssignableFrom(ft)) return MakePlaceholderChild(at, name, shown).transform;
			if (typeof(Component).IsAssignableFrom(ft))
			{
				if (ft.IsAbstract || ft == typeof(Component)) return null;
				bool own = typeof(MonoBehaviour).IsAssignableFrom(ft) && ft.Assembly != engineAssembly;
				if (own && !fresh)
				{
					// An ancestor of that type first (a panel's part points at its panel), then any.
					for (Transform up = owner.transform.parent; up != null; up = up.parent)
					{
						Component mine = up.gameObject.Find(ft);
						if (mine != null) return mine;
					}
					// One of that very type before one of a type made from it (a plain badge before a
					// badge with its own rule).
					foreach (bool exact in new[] { true, false })
						foreach (GameObject g in SceneObjects())
						{
							Component found = g.components.FirstOrDefault(c => (exact ? c.GetType() == ft : ft.IsInstanceOfType(c)) && c != owner && !c.destroyed);
							if (found != null) return found;
						}
				}
				GameObject go = MakePlaceholderChild(at, name, !own || shown);
				return go.AddComponent(ft);
			}
			ConstructorInfo ctor = ft.GetConstructor(Type.EmptyTypes);
			if (ctor == null || ft.IsAbstract) return null;
			var asset = (Object)ctor.Invoke(null);
			asset.name = name;
			return asset;
		}

		static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Assembly, HashSet<FieldInfo>> managedFields = new Dictionary<Assembly, HashSet<FieldInfo>>();
		static readonly Dictionary<short, OpCode> opCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
			.Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);

		// Whether the code of the field's assembly both stores into it and tests it for null
		// (x == null, x != null, if (x), x?.): a lookup it caches on first use, an object it makes
		// when there is none, the unit whose turn it is.
		static bool ManagedByCode(FieldInfo field)
		{
			Assembly assembly = field.DeclaringType.Assembly;
			if (!managedFields.TryGetValue(assembly, out HashSet<FieldInfo> managed))
			{
				var stored = new HashSet<FieldInfo>();
				var tested = new HashSet<FieldInfo>();
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				foreach (Type t in assembly.GetTypes())
					foreach (MethodBase m in t.GetMethods(all).Cast<MethodBase>().Concat(t.GetConstructors(all)))
					{
						byte[] il = m.GetMethodBody()?.GetILAsByteArray();
						var code = new List<KeyValuePair<OpCode, object>>();
						for (int i = 0; il != null && i < il.Length;)
						{
							short value = il[i++];
							if (value == 0xFE) value = (short)(0xFE00 | il[i++]);
							OpCode op = opCodes[value];
							object operand = null;
							try
							{
								if (op.OperandType == OperandType.InlineField) operand = m.Module.ResolveField(BitConverter.ToInt32(il, i), t.IsGenericType ? t.GetGenericArguments() : null, null);
								else if (op.OperandType == OperandType.InlineMethod) operand = m.Module.ResolveMethod(BitConverter.ToInt32(il, i), t.IsGenericType ? t.GetGenericArguments() : null, null);
							}
							catch (ArgumentException) { }
							code.Add(new KeyValuePair<OpCode, object>(op, operand));
							switch (op.OperandType)
							{
								case OperandType.InlineNone: break;
								case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: i += 1; break;
								case OperandType.InlineVar: i += 2; break;
								case OperandType.InlineI8: case OperandType.InlineR: i += 8; break;
								case OperandType.InlineSwitch: i += 4 + 4 * BitConverter.ToInt32(il, i); break;
								default: i += 4; break;
							}
						}
						for (int k = 0; k < code.Count; k++)
						{
							if (!(code[k].Value is FieldInfo f)) continue;
							if (code[k].Key == OpCodes.Stfld) stored.Add(f);
							if (code[k].Key != OpCodes.Ldfld) continue;
							int next = k + 1 < code.Count && code[k + 1].Key == OpCodes.Dup ? k + 2 : k + 1;
							if (next < code.Count && code[next].Key == OpCodes.Ldnull) next++;
							if (next >= code.Count) continue;
							OpCode op = code[next].Key;
							if (op == OpCodes.Brtrue || op == OpCodes.Brtrue_S || op == OpCodes.Brfalse || op == OpCodes.Brfalse_S ||
								(code[next].Value is MethodInfo call && call.DeclaringType == typeof(Object) && call.Name.StartsWith("op_")))
								tested.Add(f);
						}
					}
				stored.IntersectWith(tested);
				managed = stored;
				managedFields[assembly] = managed;
			}
			return managed.Contains(field);
		}

		internal static FieldInfo[] SerializedFields(Type type)
		{
			if (serializedFields.TryGetValue(type, out FieldInfo[] fields)) return fields;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t.Assembly != engineAssembly && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField))) list.Add(f);
				}
			}
			fields = list.ToArray();
			serializedFields[type] = fields;
			return fields;
		}

		// -------- messages --------

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
					.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		internal static object Call(Component target, string name, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException ?? e);
				return null;
			}
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Log("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool broadcast)
		{
			var list = new List<GameObject>();
			if (broadcast) Walk(go.transform, list);
			else list.Add(go);
			foreach (GameObject g in list)
			{
				if (broadcast && !g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Call(c, name, value);
			}
		}

		// -------- coroutines and Invoke --------

		sealed class Routine
		{
			public MonoBehaviour owner;
			public Coroutine handle;
			public IEnumerator first;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait;
			public float resumeAt;
			public int yieldFrame;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			var r = new Routine { owner = owner, handle = new Coroutine(), first = routine };
			r.stack.Push(routine);
			if (!owner.isActiveAndEnabled && owner.gameObject != null && !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return r.handle;
			}
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine handle, IEnumerator routine)
		{
			if (owner == null) return;
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner != owner) continue;
				if ((handle == null && routine == null) || r.handle == handle || r.first == routine)
				{
					routines.Remove(r);
					r.handle.done = true;
				}
			}
		}

		static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					Finish(r);
					return;
				}
				if (!routines.Contains(r)) return;
				if (!moved)
				{
					r.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					r.stack.Push(nested);
					continue;
				}
				r.wait = y;
				r.yieldFrame = Time.frameCount;
				if (y is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
				else if (y is WaitForSecondsRealtime wr) r.resumeAt = Time.unscaledTime + wr.waitTime;
				return;
			}
			Finish(r);
		}

		static void Finish(Routine r)
		{
			routines.Remove(r);
			r.handle.done = true;
		}

		static bool Ready(Routine r, bool endOfFrame)
		{
			object w = r.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount <= r.yieldFrame) return false;
			if (w == null) return true;
			if (w is WaitForSeconds) return Time.time >= r.resumeAt - 1e-5f;
			if (w is WaitForSecondsRealtime) return Time.unscaledTime >= r.resumeAt - 1e-5f;
			if (w is Coroutine c) return c.done;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (w is AsyncOperation op) return op.isDone;
			return true;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r)) continue;
				if (r.owner == null || r.owner.gameObject == null || !r.owner.gameObject.activeInHierarchy)
				{
					Finish(r);
					continue;
				}
				if (Ready(r, endOfFrame)) Step(r);
			}
		}

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invocations.Any(i => i.owner == owner && i.method == method);
		}

		static void RunInvocations()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (Time.time < i.at - 1e-5f) continue;
				if (i.owner == null)
				{
					invocations.Remove(i);
					continue;
				}
				if (i.repeat > 0f) i.at += i.repeat;
				else invocations.Remove(i);
				if (i.owner.isActiveAndEnabled || i.repeat <= 0f) Call(i.owner, i.method, null);
			}
		}

		// -------- destroy --------

		internal static void Destroy(Object obj, float delay)
		{
			if (obj == null) return;
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
			{
				if (Time.time + 1e-5f < d.Value) continue;
				toDestroy.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Build(name);
				SceneLoaded = true;
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				var list = new List<GameObject>();
				Walk(go.transform, list);
				foreach (GameObject g in list)
					foreach (Component c in g.components.ToArray()) DestroyComponent(c);
				foreach (GameObject g in list) g.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				else roots.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				if (b.onEnableCalled) Disable(b);
				StopCoroutine(b as MonoBehaviour, null, null);
				invocations.RemoveAll(i => i.owner == b);
				if (b.awoken) Call(b, "OnDestroy", null);
			}
			c.destroyed = true;
		}

		// -------- Instantiate --------

		internal static T Clone<T>(T original, Transform parent) where T : Object
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return (T)CloneAsset(original);
			var map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneObject(source, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.isAsset = false;
			if (parent != null) copy.transform.SetParent(parent, false);
			else AddRoot(copy);
			building = wasBuilding;
			foreach (Object made in map.Values)
				if (made is Behaviour b) FillReferences(b);
			if (!building) Activate(copy);
			return (T)map[original];
		}

		static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, false);
			copy.isAsset = false;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.isPlaceholder = source.isPlaceholder;
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var made = (Component)Activator.CreateInstance(c.GetType());
				copy.Attach(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
			{
				if (child.gameObject.destroyed) continue;
				GameObject c = CloneObject(child.gameObject, map);
				c.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
			if (from is Transform ft)
			{
				((Transform)to).CopyPlace(ft);
				if (from is RectTransform fr && to is RectTransform tr)
				{
					tr.sizeDelta = fr.sizeDelta;
					tr.anchorMin = fr.anchorMin;
					tr.anchorMax = fr.anchorMax;
					tr.pivot = fr.pivot;
				}
				return;
			}
			Type type = from.GetType();
			IEnumerable<FieldInfo> fields = type.Assembly == engineAssembly ? EngineFields(type) : SerializedFields(type);
			foreach (FieldInfo f in fields) f.SetValue(to, MapValue(f.GetValue(from), map, 0));
		}

		static IEnumerable<FieldInfo> EngineFields(Type type)
		{
			for (Type t = type; t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType))
						yield return f;
		}

		static object MapValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map, depth), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v) list.Add(MapValue(item, map, depth));
				return list;
			}
			if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return Activator.CreateInstance(t);
			if (t.IsDefined(typeof(SerializableAttribute), false) && depth < 8 && t.GetConstructor(Type.EmptyTypes) != null && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy = Activator.CreateInstance(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(copy, MapValue(f.GetValue(v), map, depth + 1));
				return copy;
			}
			return v;
		}

		static Object CloneAsset(Object original)
		{
			var copy = (Object)Activator.CreateInstance(original.GetType());
			foreach (FieldInfo f in original.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.DeclaringType != typeof(Object) || f.Name == "m_Name") f.SetValue(copy, f.GetValue(original));
			copy.name = original.name + "(Clone)";
			return copy;
		}
	}
}
