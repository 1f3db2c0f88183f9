// The example host: starts a scene and plays it from typed commands, one a line, the way a player
// and the Unity player would drive the game (see README.md for the commands).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// One frame of unscaled time; Engine.Frame multiplies it by Time.timeScale, so every frame the
	/// host runs advances Time.time by Step times the current scale.
	/// </summary>
	public const float Step = 1 / 60f;

	/// <summary>A launch of the game on the named scene, with the PlayerPrefs saved in the file if one is named, else none.</summary>
	public static bool Begin (string scene, string prefsFile = null)
	{
		Scenes.Register ();
		Screen.width = 1280;
		Screen.height = 720;
		// PlayerPrefs is static and outlives a load, so it is emptied before the file is read;
		// without this, keys from an earlier Begin in the same process would carry into this run.
		PlayerPrefs.DeleteAll ();
		if (prefsFile != null)
			PlayerPrefs.Load (prefsFile);
		Social.localUser = new LocalUser ();
		// Social state and the time scale are static too, so each launch resets them; a scene left
		// at timeScale 0 would otherwise freeze the next one.
		Social.progress.Clear ();
		Time.timeScale = 1;
		return Engine.Load (scene);
	}

	public static void Wait (float seconds)
	{
		// Whole frames are run until within half a step of the target, so float drift never adds a
		// frame: 0.5 s gives 30 frames, 0.01 s gives 1 (0 < 0.01 - 0.0083), and 0.005 s gives
		// none.
		for (float t = 0; t < seconds - Step / 2; t += Step)
			Engine.Frame (Step);
	}

	public static void Run (string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # do nothing, which lets a command script carry
		// notes.
		if (words.Length == 0 || words [0].StartsWith ("#"))
			return;
		// The words after the command, rejoined with single spaces, so names with spaces survive
		// but a run of spaces becomes one.
		string rest = string.Join (" ", words.Skip (1));
		// A missing word (IndexOutOfRangeException) or a bad number (FormatException) lands in the
		// catch and is printed, so one bad line does not end the script.
		try {
			switch (words [0]) {
			case "wait":
				Wait (Number (words [1]));
				break;
			case "press":
				Input.pressed.Add (Key (words [1]));
				Engine.Frame (Step);
				break;
			case "hold":
				KeyCode key = Key (words [1]);
				// hold marks the key both pressed and held, then unholds it after the wait; press
				// marks it pressed for a single frame only.
				Input.pressed.Add (key);
				Input.held.Add (key);
				Wait (Number (words [2]));
				Input.held.Remove (key);
				break;
			case "tap":
				// Replaces any touches with one that begins at the given screen pixels, on the
				// 1280×720 screen set by Begin.
				Input.touches = new[] { new Touch { position = new Vector2 (Number (words [1]), Number (words [2])), phase = TouchPhase.Began } };
				Engine.Frame (Step);
				break;
			case "click":
				GUI.click = rest;
				Engine.Frame (Step);
				// GUI.click names the button label to press; a value still set after the frame is
				// taken to mean that no button with that label was drawn.
				if (GUI.click != null)
					Console.WriteLine ("no button '" + rest + "' was drawn");
				// Cleared so the click does not carry into later frames.
				GUI.click = null;
				break;
			case "touch":
			case "stay":
			case "leave":
				Contact (words [0], words.Skip (1).ToArray ());
				break;
			case "send":
				Send (words.Skip (1).ToArray ());
				break;
			case "signin":
				if (rest != "fail")
					throw new ArgumentException ("only 'signin fail' is known");
				Social.refuseNextSignIn = true;
				break;
			case "show":
				Console.WriteLine ("scene " + Application.loadedLevelName + ", " + Time.time.ToString ("0.00") + " s, time scale " + Time.timeScale + ", ambient light " + RenderSettings.ambientLight);
				foreach (string item in GUI.drawn)
					Console.WriteLine ("  " + item.Replace ("\n", " / "));
				foreach (string clip in AudioSource.clipsPlayed)
					Console.WriteLine ("  sound: " + clip);
				// Emptied once shown, so each show lists only the sounds played since the previous
				// one.
				AudioSource.clipsPlayed.Clear ();
				break;
			case "inspect":
				Inspect (Named (rest));
				break;
			case "prefs":
				foreach (var p in PlayerPrefs.values)
					Console.WriteLine ("  " + p.Key + " = " + p.Value);
				break;
			default:
				Console.WriteLine ("unknown command: " + words [0]);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine ("cannot run '" + line + "': " + e.Message);
		}
	}

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	static KeyCode Key (string name)
	{
		KeyCode key = Input.Key (name);
		if (key == KeyCode.None)
			throw new ArgumentException ("unknown key " + name + " (space, left, right, up, down)");
		return key;
	}

	/// <summary>An object of the scene by name, active ones first; inactive ones can be inspected and sent to.</summary>
	static GameObject Find (string name)
	{
		// GameObject.Find sees only active objects; the fallback scans all loaded objects, so
		// inactive ones such as Secret can still be inspected or sent to.
		return GameObject.Find (name) ?? Engine.objects.Find (o => o.name == name);
	}

	static GameObject Named (string name)
	{
		GameObject o = Find (name);
		if (o == null)
			throw new ArgumentException ("no object named " + name);
		return o;
	}

	/// <summary>Names may hold spaces: the words are split where both halves name objects.</summary>
	static void Contact (string kind, string[] words)
	{
		// Tries each split with the left name growing: "touch Hero Check Point" at k=1 gives Hero
		// and Check Point. The first split where both halves are found wins.
		for (int k = 1; k < words.Length; k++) {
			GameObject a = Find (string.Join (" ", words.Take (k))), b = Find (string.Join (" ", words.Skip (k)));
			if (a != null && b != null) {
				string refused = Engine.Contact (kind, a, b);
				if (refused != null)
					Console.WriteLine (refused);
				return;
			}
		}
		throw new ArgumentException ("no two objects named in '" + string.Join (" ", words) + "'");
	}

	static void Send (string[] words)
	{
		// Tries the longest name first. For "send Check Point Foo 3", it tries "Check Point Foo"
		// with method 3, then "Check Point" with method Foo and argument "3", which Engine.Call
		// converts to the parameter type.
		for (int k = words.Length - 1; k > 0; k--) {
			GameObject o = Find (string.Join (" ", words.Take (k)));
			if (o == null)
				continue;
			// Zero means no enabled script had a method with that name and argument count; the
			// line is still handled.
			if (Engine.Send (o, words [k], words.Skip (k + 1).ToArray ()) == 0)
				Console.WriteLine ("no enabled script of " + o.name + " has " + words [k]);
			return;
		}
		throw new ArgumentException ("send NAME METHOD [ARG]: no object named");
	}

	static void Inspect (GameObject o)
	{
		Transform t = o.transform;
		Console.WriteLine (o.name + (o.activeInHierarchy ? " (active)" : " (inactive)") + " tag " + o.tag + " position " + t.position + " rotation " + t.rotation + " scale " + t.localScale);
		foreach (Component c in o.GetComponents ()) {
			if (c is Transform)
				continue;
			Type type = c.GetType ();
			Console.WriteLine ("  " + type.Name);
			// Scripts are types outside UnityEngine, and they also show private and static fields;
			// engine components show only public instance fields.
			bool script = type.Namespace != typeof(Component).Namespace;
			BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly | (script ? BindingFlags.NonPublic | BindingFlags.Static : 0);
			// Walks up the base types one declared level at a time, stopping at the engine base
			// classes so their fields are not listed; enabled is printed once below instead.
			for (; type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields (flags))
					Console.WriteLine ("    " + f.Name + " = " + Format (f.GetValue (c)));
			if (c is Behaviour)
				Console.WriteLine ("    enabled = " + ((Behaviour)c).enabled);
		}
	}

	static string Format (object value)
	{
		if (value == null)
			return "null";
		// The bool conversion makes a destroyed object print as "null (destroyed)" instead of its
		// stale name.
		if (value is UnityEngine.Object)
			return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null (destroyed)";
		if (value is string)
			return "\"" + value + "\"";
		// Strings and dictionaries are tested before IEnumerable, which both are; otherwise a
		// string would print as characters and a dictionary as bare entries.
		if (value is IDictionary)
			return "{" + string.Join (", ", ((IDictionary)value).Keys.Cast<object> ().Select (k => k + ": " + Format (((IDictionary)value) [k]))) + "}";
		if (value is IEnumerable)
			return "[" + string.Join (", ", ((IEnumerable)value).Cast<object> ().Select (Format)) + "]";
		Type type = value.GetType ();
		// Other UnityEngine classes print their public fields recursively; structs such as Vector3
		// fall through to ToString.
		if (type.IsClass && type.Namespace == typeof(Component).Namespace)
			return "(" + string.Join (", ", type.GetFields ().Select (f => f.Name + " " + Format (f.GetValue (value)))) + ")";
		return value.ToString ();
	}
}
