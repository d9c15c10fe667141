// The typed commands of the start: each is what a player did, and after it the player loop runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Commands
{
	// Clears the engine, registers the scene table and loads the first scene.
	public static void StartGame()
	{
		Engine.Reset();
		SceneTable.Register();
		Engine.Start(Engine.Scenes[0].Key);
	}

	// Runs one command line; what it prints goes to output.
	public static void Run(string line, TextWriter output)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return;
		string[] words = line.Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap": Tap(rest, output); Engine.Frame(); break;
			case "touch": Touch(rest, output); break;
			case "key": Key(rest, output); break;
			case "type": TypeText(rest, output); Engine.Frame(); break;
			case "wait": Engine.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture)); break;
			case "scene": SceneManager.LoadScene(rest); Engine.Frame(); break;
			case "show": output.Write(Screen()); Engine.Frame(); break;
			case "quit": Application.Quit(); break;
			case "background": Engine.SendApplicationMessage("OnApplicationFocus", false); Engine.SendApplicationMessage("OnApplicationPause", true); break;
			case "foreground": Engine.SendApplicationMessage("OnApplicationPause", false); Engine.SendApplicationMessage("OnApplicationFocus", true); Engine.Frame(); break;
			default: output.WriteLine("unknown command: " + words[0]); break;
		}
		// A scene the command loaded starts before the next command reaches it.
		while (Engine.SceneLoaded && !Engine.QuitRequested) Engine.Frame();
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
	}

	static readonly Assembly[] assemblies = { typeof(RTLogoScene).Assembly, typeof(Engine).Assembly };

	static Type FindType(string name)
	{
		return assemblies.Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))).FirstOrDefault(t => t != null);
	}

	// "Type" or "Type#n": the n-th active object holding that component (the first by default).
	static Component Find(string spec, TextWriter output)
	{
		string[] parts = spec.Split('#');
		Type type = FindType(parts[0]);
		if (type == null)
		{
			output.WriteLine("no component type " + parts[0]);
			return null;
		}
		int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		Object[] found = Object.FindObjectsOfType(type);
		if (n < 1 || n > found.Length)
		{
			output.WriteLine("no active " + spec + " (" + found.Length + " active)");
			return null;
		}
		return (Component)found[n - 1];
	}

	static void Tap(string rest, TextWriter output)
	{
		string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		int dot = words[0].LastIndexOf('.');
		if (dot < 0)
		{
			PressButton(words[0], output);
			return;
		}
		Component target = Find(words[0].Substring(0, dot), output);
		if (target == null) return;
		string name = words[0].Substring(dot + 1);
		string[] args = words.Skip(1).ToArray();
		// Of the overloads, the first whose parameters the typed arguments convert to.
		MethodInfo method = null;
		object[] values = null;
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
			.Where(m => m.Name == name && m.GetParameters().Length >= args.Length && m.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue)))
		{
			try
			{
				values = m.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
				method = m;
				break;
			}
			catch (Exception e) when (e is InvalidCastException || e is FormatException || e is ArgumentException || e is OverflowException) { }
		}
		if (method == null)
		{
			output.WriteLine("no public method " + name + " taking " + args.Length + " argument(s) on " + target.GetType().Name);
			return;
		}
		// A press on a button wired to the method (the scene table's, or the one on the component's
		// own object), which does nothing while each is hidden or switched off, or it, or a
		// CanvasGroup above it, is not interactable. Where no button is known, the method is called.
		List<GameObject> buttons = SceneTable.ButtonsFor(target, name);
		if (buttons == null && target.gameObject.GetComponents<Button>().Length > 0) buttons = new List<GameObject> { target.gameObject };
		if (buttons != null && !buttons.Any(Pressable))
		{
			output.WriteLine("the button of " + words[0] + " can't be pressed now");
			return;
		}
		Call(method, target, values);
	}

	static void Call(MethodInfo method, object target, object[] values)
	{
		try
		{
			method.Invoke(method.IsStatic ? null : target, values);
		}
		catch (TargetInvocationException e)
		{
			Debug.LogException(e.InnerException ?? e);
		}
	}

	static bool Pressable(GameObject go)
	{
		Button button = go.GetComponents<Button>().FirstOrDefault();
		if (button != null && (!button.enabled || !button.interactable) || !go.activeInHierarchy) return false;
		for (Transform t = go.transform; t != null; t = t.parent)
			foreach (CanvasGroup group in t.gameObject.GetComponents<CanvasGroup>())
			{
				if (!group.interactable) return false;
				if (group.ignoreParentGroups) return true;
			}
		return true;
	}

	// "Type[#n]" or an active object's name: the button on that object, whatever is wired to it.
	static void PressButton(string spec, TextWriter output)
	{
		GameObject go = FindType(spec.Split('#')[0]) != null ? Find(spec, output)?.gameObject : GameObject.Find(spec);
		KeyValuePair<Component, string>? press = go != null ? SceneTable.PressOf(go) : null;
		Button button = go != null ? go.GetComponents<Button>().FirstOrDefault() : null;
		if (press == null && button == null) output.WriteLine("no button on " + spec);
		else if (!Pressable(go)) output.WriteLine("the button of " + spec + " can't be pressed now");
		else if (press != null) Call(press.Value.Key.GetType().GetMethod(press.Value.Value, Type.EmptyTypes), press.Value.Key, null);
		else button.onClick.Invoke();
	}

	static object Convert(string text, Type type)
	{
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void Touch(string rest, TextWriter output)
	{
		string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		Vector3 point;
		if (words.Length == 2 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
			point = new Vector3(x, float.Parse(words[1], CultureInfo.InvariantCulture), 0f);
		else
		{
			Component target = Find(words[0], output);
			if (target == null) return;
			point = target.transform.position;
		}
		Input.Press(point);
		Frames(2);
	}

	static void Key(string rest, TextWriter output)
	{
		if (!Enum.TryParse(rest, out KeyCode key))
		{
			output.WriteLine("no key " + rest);
			return;
		}
		Input.PressKey(key);
		Frames(2);
	}

	static void TypeText(string rest, TextWriter output)
	{
		string[] words = rest.Split(new[] { ' ' }, 2);
		int dot = words[0].LastIndexOf('.');
		Component target = Find(words[0].Substring(0, dot), output);
		if (target == null) return;
		string name = words[0].Substring(dot + 1);
		FieldInfo field = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// An InputField, or the Text an input field writes what is typed into.
		object box = field?.GetValue(target);
		if (!(box is InputField) && !(box is Text))
		{
			output.WriteLine("no InputField " + name + " on " + target.GetType().Name);
			return;
		}
		if (box is InputField input) input.text = words.Length > 1 ? words[1] : "";
		else ((Text)box).text = words.Length > 1 ? words[1] : "";
	}

	// The screen: the active objects of the scene, with their own components and their text.
	public static string Screen()
	{
		var text = new StringBuilder();
		text.AppendLine("scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject))
			Show(root.transform, 1, text);
		return text.ToString();
	}

	static void Show(Transform t, int depth, StringBuilder text)
	{
		if (!t.gameObject.activeInHierarchy) return;
		var line = new StringBuilder(new string(' ', depth * 2) + t.name);
		List<string> own = t.GetComponents<MonoBehaviour>().Select(c => c.GetType()).Where(c => c.Assembly != typeof(Engine).Assembly).Select(c => c.Name).ToList();
		if (own.Count > 0 && !(own.Count == 1 && own[0] == t.name)) line.Append(" [" + string.Join(", ", own) + "]");
		foreach (Text label in t.GetComponents<Text>())
			if (!string.IsNullOrEmpty(label.text)) line.Append(": \"" + label.text.Replace("\n", "\\n") + "\"");
		text.AppendLine(line.ToString());
		foreach (Transform child in t) Show(child, depth + 1, text);
	}
}
