// Plays the example's scenes through the host's commands, from a fresh start each time.
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

static class Play
{
	/// <summary>A fresh start of the game on the scene, the statics a launch would have in place.</summary>
	public static void Begin (string scene, int mode = 1)
	{
		GlobalLevelSettings.mode = mode;
		GlobalLevelSettings.level = 0;
		GlobalLevelSettings.px = GlobalLevelSettings.py = GlobalLevelSettings.pz = GlobalLevelSettings.ry = 0;
		CurtainCall.googleAuthenticatedFailed = false;
		typeof(CurtainCall).GetField ("firstTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		TitleScene.setBackSettings (false);
		Host.Begin (scene);
	}

	public static void Run (params string[] lines)
	{
		foreach (string line in lines)
			Host.Run (line);
	}

	/// <summary>Title's level picker, on level 1.</summary>
	public static void ToPicker ()
	{
		Begin ("Title");
		Run ("wait 0.6", "click Start", "wait 4");
	}

	public static bool Drawn (string text) { return GUI.drawn.Any (d => d.Contains (text)); }

	public static GameObject Find (string name) { return GameObject.Find (name); }

	public static T Script<T> (string name) where T : Component { return Find (name).GetComponent<T> (); }

	public static Vector3 At (string name) { return Find (name).transform.position; }

	public static int Count (string name) { return Engine.objects.Count (o => o.name == name); }

	/// <summary>A private field of a script, as inspect shows it.</summary>
	public static T Field<T> (object script, string field)
	{
		return (T)script.GetType ().GetField (field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue (script);
	}
}
