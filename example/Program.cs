// Starts the first scene, or the one named as the argument, and plays it from the commands read
// on standard input. PlayerPrefs are read from PrefsFile at the start and written back at the end.
using System;
using UnityEngine;

public static class Program
{
	public const string PrefsFile = "PlayerPrefs.txt";

	public static int Main (string[] args)
	{
		string scene = args.Length > 0 ? string.Join (" ", args) : Scenes.First;
		if (!Host.Begin (scene, PrefsFile))
			return 1;
		Console.WriteLine ("scene " + scene + " started; commands: wait, press, hold, tap, click, touch, stay, leave, send, signin fail, show, inspect, prefs");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Host.Run (line);
		PlayerPrefs.Save (PrefsFile);
		return 0;
	}
}
