// Stand-in for Unity's player services (Time, Screen, Application, PlayerPrefs kept in a file, Random,
// Debug, Input fed by the host) and for Social, the sign-in and achievements service, which is
// not rebuilt: it signs in a local player unless the host made it refuse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>The frame's step times timeScale; already set before the first frame.</summary>
		public static float deltaTime = 1 / 60f;
		public static float time;
	}

	/// <summary>Set by the host before it builds a scene.</summary>
	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static bool isEditor { get { return false; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel (string name) { Engine.pendingLevel = name; }
	}

	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> ();

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { return values.GetValueOrDefault (key) is int ? (int)values [key] : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static float GetFloat (string key, float defaultValue) { return values.GetValueOrDefault (key) is float ? (float)values [key] : defaultValue; }
		public static void SetFloat (string key, float value) { values [key] = value; }
		public static void DeleteAll () { values.Clear (); }

		/// <summary>As the player reads them at launch: one "key, int or float, value" line each, tab-separated; no file is a first launch.</summary>
		public static void Load (string path)
		{
			if (!File.Exists (path))
				return;
			foreach (string[] line in File.ReadAllLines (path).Select (l => l.Split ('\t')))
				values [line [0]] = line [1] == "float" ? (object)float.Parse (line [2], CultureInfo.InvariantCulture) : int.Parse (line [2], CultureInfo.InvariantCulture);
		}

		/// <summary>As the player writes them on quit.</summary>
		public static void Save (string path)
		{
			File.WriteAllLines (path, values.Select (p => p.Key + (p.Value is float ? "\tfloat\t" : "\tint\t") + ((IFormattable)p.Value).ToString (null, CultureInfo.InvariantCulture)));
		}
	}

	public static class Random
	{
		public static System.Random source = new System.Random ();

		/// <summary>The maximum is left out.</summary>
		public static int Range (int min, int max) { return max <= min ? min : source.Next (min, max); }
	}

	public static class Debug
	{
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay (Vector3 start, Vector3 direction, Color color) { }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		public static void LogException (Exception e) { Console.WriteLine ("Exception: " + e); }
	}

	public class LocalUser
	{
		public string id = string.Empty;
		public string userName = string.Empty;
		public bool underage;

		public void Authenticate (Action<bool> callback)
		{
			bool success = !Social.refuseNextSignIn;
			Social.refuseNextSignIn = false;
			if (success) {
				id = "local";
				userName = "Local player";
			}
			callback (success);
		}
	}

	public class SocialPlatform
	{
		public LocalUser localUser { get { return Social.localUser; } }
	}

	public static class Social
	{
		public static LocalUser localUser = new LocalUser ();
		public static readonly SocialPlatform Active = new SocialPlatform ();
		/// <summary>Set by the host: the next Authenticate fails.</summary>
		public static bool refuseNextSignIn;
		/// <summary>The last progress reported for each achievement id.</summary>
		public static readonly SortedDictionary<string, double> progress = new SortedDictionary<string, double> ();

		public static void ReportProgress (string id, double value, Action<bool> callback)
		{
			progress [id] = value;
			callback (!string.IsNullOrEmpty (localUser.id));
		}

		public static void ShowAchievementsUI ()
		{
			Console.WriteLine ("Achievements:");
			foreach (KeyValuePair<string, double> p in progress)
				Console.WriteLine ("  " + p.Key + " " + p.Value + "%");
		}
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None,
		Space,
		LeftArrow,
		RightArrow,
		UpArrow,
		DownArrow
	}

	/// <summary>Keys and touches of the current frame, set by the host before it runs the frame.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static bool GetKey (KeyCode key) { return held.Contains (key) || pressed.Contains (key); }

		public static bool GetKeyDown (string name) { return pressed.Contains (Key (name)); }

		public static bool GetButton (string button) { return button == "Jump" && GetKey (KeyCode.Space); }

		/// <summary>A key by the name Unity gives it: "space", "left", "right", "up" or "down".</summary>
		public static KeyCode Key (string name)
		{
			switch (name) {
			case "space":
				return KeyCode.Space;
			case "left":
				return KeyCode.LeftArrow;
			case "right":
				return KeyCode.RightArrow;
			case "up":
				return KeyCode.UpArrow;
			case "down":
				return KeyCode.DownArrow;
			}
			return KeyCode.None;
		}

		internal static void EndFrame ()
		{
			pressed.Clear ();
			touches = new Touch[0];
		}
	}
}
