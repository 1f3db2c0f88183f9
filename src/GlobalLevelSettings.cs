/*
 * Keeps a level's run state in static fields that other scripts can read and write, and saves
 * per-level statistics to PlayerPrefs. Start zeroes the counters, records the scene's ambient
 * light and loads the stored percent for the current level and mode. While running is true, Update
 * adds real elapsed time to both time counters. The frame after running turns false, it adds the
 * unsaved deltas to the stored totals, writes percent under the level-and-mode key, and zeroes the
 * deltas.
 */
#pragma warning disable 0109
#pragma warning disable 0168
#pragma warning disable 0219
#pragma warning disable 0414
#pragma warning disable 1591
using System;using System.Collections.Generic;using UnityEngine;[Serializable]
public class GlobalLevelSettings : MonoBehaviour{
	[NonSerialized]
	public static  bool running;
	
	[NonSerialized]
	public static  int death;
	
	[NonSerialized]
	public static  float time;
	
	[NonSerialized]
	public static  int jumps;
	
	[NonSerialized]
	public static  int level;
	
	[NonSerialized]
	public static  float yCamera;
	
	[NonSerialized]
	public static  float yEnd;
	
	[NonSerialized]
	public static  Vector2 xBegin;
	
	[NonSerialized]
	public static  Vector2 xEnd;
	
	/// <summary>
	/// The last* fields are deltas not yet saved; Update zeroes them after saving, while death,
	/// time and jumps are zeroed only in Start.
	/// </summary>
	[NonSerialized]
	public static  int lastDeath;
	
	[NonSerialized]
	public static  float lastTime;
	
	[NonSerialized]
	public static  int lastJumps;
	
	[NonSerialized]
	public static  int percent;
	
	[NonSerialized]
	public static  float px;
	
	[NonSerialized]
	public static  float py;
	
	[NonSerialized]
	public static  float pz;
	
	[NonSerialized]
	public static  float rx;
	
	[NonSerialized]
	public static  float ry;
	
	[NonSerialized]
	public static  float rz;
	
	[NonSerialized]
	public static  float ryCamera;
	
	[NonSerialized]
	public static  Color normalColor;
	
	[NonSerialized]
	public static  int mode = 1;
	
	/// <summary>
	/// 1 means running was seen, 0 means a save is due, and 2 means the save is done until running
	/// turns true again.
	/// </summary>
	private  int informationAdded;
	
	[NonSerialized]
	public static  GameObject[] enabledTriggerObject;
	
	[NonSerialized]
	public static  bool debugPlayGod;
	
	[NonSerialized]
	public static  bool debugInsaneMode;
	
	public virtual  string getStringNumber(int number)
	{
		string[] array = new string[]{ "First", "Second", "Third", "Fourth", "Fifth"};
		// Only levels 1 to 5 have a name; 0 or 6 gives "???", so the keys become "???LevelTime"
		// and similar.
		return (((number > 0) && (number < 6))) ? array[(number - 1)] : "???";
	}
	
	public virtual  string getStringMode(int number)
	{
		string[] array = new string[]{ "Normal", "Perfect", "Insane"};
		return (((number > 0) && (number < 4))) ? array[(number - 1)] : "???";
	}
	
	public virtual  void  Start()
	{
		// Since running is false here, the first Update moves this to 0 and saves at once, with
		// zero deltas.
		informationAdded = 1;
		running = false;
		death = 0;
		time = 0;
		jumps = 0;
		lastDeath = 0;
		lastTime = 0;
		lastJumps = 0;
		normalColor = RenderSettings.ambientLight;
		if ((CurtainCall.isDebug()) && debugInsaneMode){
			mode = 3;
		}
		print((((getStringNumber(level) + "Level") + getStringMode(mode)) + "Percent"));
		// The key is read with the mode in effect after the debug switch above, the one Update
		// saves under. Level 2 in mode 3 gives "SecondLevelInsanePercent".
		percent = PlayerPrefs.GetInt((((getStringNumber(level) + "Level") + getStringMode(mode)) + "Percent"), 0);
	}
	
	public virtual  void  Update()
	{
		// With debugPlayGod set, time is not counted and nothing is saved.
		if (debugPlayGod) return;
		if (running){
			// Dividing by timeScale undoes slow motion: deltaTime 0.01 at timeScale 0.5 adds 0.02.
			// Frames at scale 0 are skipped, so there is no division by zero.
			if (Time.timeScale != 0){
				time += (Time.deltaTime / Time.timeScale);
				lastTime += (Time.deltaTime / Time.timeScale);
			}
			informationAdded = 1;
		}
		if ((!running) && (informationAdded == 1)){
			informationAdded = 0;
		}
		// State 2 keeps this block from running again on later frames until running has been true
		// once more.
		if (informationAdded == 0){
			float timeValue = PlayerPrefs.GetFloat((getStringNumber(level) + "LevelTime"), 0.0F);
			PlayerPrefs.SetFloat((getStringNumber(level) + "LevelTime"), (timeValue + lastTime));
			int jumpsValue = PlayerPrefs.GetInt((getStringNumber(level) + "LevelJumps"), 0);
			PlayerPrefs.SetInt((getStringNumber(level) + "LevelJumps"), (jumpsValue + lastJumps));
			int deathValue = PlayerPrefs.GetInt((getStringNumber(level) + "LevelDeaths"), 0);
			PlayerPrefs.SetInt((getStringNumber(level) + "LevelDeaths"), (deathValue + lastDeath));
			PlayerPrefs.SetInt((((getStringNumber(level) + "Level") + getStringMode(mode)) + "Percent"), percent);
			informationAdded = 2;
			lastTime = 0;
			lastDeath = 0;
			lastJumps = 0;
		}
	}
	
	public virtual  void  OnGUI()
	{
	}
	
	public virtual  void  Main()
	{
	}
	
	public GlobalLevelSettings() {
		{
		}
	}}
