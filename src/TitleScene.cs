/*
 * Runs the title screen and level picker. The integer menu picks what OnGUI draws: 0 is the title,
 * 1 the level picker, 2 level statistics and 80 a debug panel. Coroutines animate the hero, the
 * second camera, the widget alpha and a full-screen black fade. The Start button runs sceneEnter,
 * which walks the hero through the door and then calls moveToLevels for level 1. Touches in Update
 * and buttons in OnGUI step between levels, open statistics or load a level. Animating coroutines
 * set the shared busy flag, and input is ignored while it is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleScene : MonoBehaviour
{
	private GameObject door;
	public Camera camera1;
	public Camera camera2;
	public GameObject hero;
	public GUISkin skin;
	public Texture title;
	public Texture star1;
	public Texture star2;
	public Texture black;
	public Texture[] animatedCursor;
	public AudioClip cursor;
	private bool busy;
	/// <summary>
	/// Values other than those OnGUI draws show nothing; 3 is turned back into 1 on the next OnGUI
	/// pass, and sceneEnter uses -1 to hide every menu while the hero walks in.
	/// </summary>
	private int menu;
	private int selectedLevel;
	/// <summary>
	/// Alpha from 0 to 1 for the level-picker and statistics widgets, ramped by guiTransition and
	/// fadeOutThenIn.
	/// </summary>
	private float transparent;
	/// <summary>
	/// Alpha of the black overlay drawn last in OnGUI; 1 is fully black, so the scene opens covered
	/// until fadeScreen lowers it.
	/// </summary>
	private float fadeAplha;
	/// <summary>
	/// Added to selectedLevel for the shown label and completion lookups; non-zero only while
	/// fadeOutThenIn fades out.
	/// </summary>
	private int movingLevel;
	/// <summary>
	/// Fractional frame index into animatedCursor, truncated when drawn; it can reach 10, so frames
	/// 0 through 10 get indexed.
	/// </summary>
	private float indexCursor;
	/// <summary>
	/// sxArrow is false at level 1 and dxArrow false at level 4, and Update steps only toward a
	/// shown arrow, which keeps selectedLevel within 1..4.
	/// </summary>
	private bool sxArrow;
	private bool dxArrow;
	/// <summary>
	/// Stops moveToLevels from overlapping itself: a call while one is running returns at once.
	/// </summary>
	private bool levelMovingBusy;
	/// <summary>
	/// Static, so it outlives scene loads; set through setBackSettings and read once in Start.
	/// </summary>
	[System.NonSerialized]
	private static bool comingBack;
	[System.NonSerialized]
	private static int lastLevel;
	private Vector3 entrancePosition;
	/// <summary>
	/// Both rectangles cover the middle third of the screen height and are sized once, when the
	/// component is created. On a 1920x1080 screen touchAreaDx spans x 0..960 and y 360..720, and
	/// touchAreaSx spans x 960..1920.
	/// </summary>
	private readonly Rect touchAreaDx = new Rect(0, Screen.height / 3, Screen.width / 2, Screen.height / 3);
	private readonly Rect touchAreaSx = new Rect(Screen.width / 2, Screen.height / 3, Screen.width / 2, Screen.height / 3);
	public int completationPercent;

	/// <summary>
	/// A coroutine so the title path can hold busy for half a second before the Start button
	/// responds.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		movingLevel = 0;
		fadeAplha = 1;
		Time.timeScale = 1;
		camera1.enabled = true;
		camera2.enabled = false;
		sxArrow = false;
		dxArrow = true;
		door = GameObject.Find("TowerBase");
		// A negative speed plays the door clip backwards.
		door.animation["Default Take"].speed = -1;
		door.animation.Play();
		menu = 0;
		busy = false;
		entrancePosition = new Vector3(0, -5.5f, -13);
		selectedLevel = 0;
		levelMovingBusy = false;
		completationPercent = AchievementManager.getCompletationPercent();
		// Returning from a level: the view jumps to the stored level with no animation, the
		// widgets fade in, and the black overlay lifts after one second.
		if (comingBack)
		{
			camera1.enabled = false;
			camera2.enabled = true;
			menu = 1;
			selectedLevel = GlobalLevelSettings.level;
			StartCoroutine_Auto(moveToLevels(GlobalLevelSettings.level, false));
			StartCoroutine_Auto(guiTransition(1, false));
			StartCoroutine_Auto(fadeScreen(1, false, true, 1));
			sxArrow = !(selectedLevel == 1);
			dxArrow = !(selectedLevel == 4);
		}
		else
		{
			// Title path: the overlay starts lifting at once.
			StartCoroutine_Auto(fadeScreen(1, false, true, 0));
			busy = true;
			yield return new WaitForSeconds(0.5f);
			busy = false;
			indexCursor = 0;
			if (!CurtainCall.isFirstTime())
			{
				PlayerPrefs.SetInt("ShowInterstitial", 1);
			}
		}
	}

	/// <summary>
	/// In the level picker the arrows are animated, and a touch that begins on the side of a shown
	/// arrow picks the next or the previous level.
	/// </summary>
	public virtual void Update()
	{
		if (menu != 1)
		{
			return;
		}
		updateCursorAnimation(10);
		// Only one finger, in the frame it touches down, counts, and no step is taken during an
		// animation.
		if (busy || Input.touchCount != 1 || Input.touches[0].phase != TouchPhase.Began)
		{
			return;
		}
		int move = 0;
		// A touch counts only if the arrow for that side is shown. At level 4, dxArrow is false,
		// so a touch in touchAreaDx leaves move at 0.
		if (dxArrow && touchAreaDx.Contains(Input.touches[0].position))
		{
			move = 1;
		}
		else if (sxArrow && touchAreaSx.Contains(Input.touches[0].position))
		{
			move = -1;
		}
		if (move == 0)
		{
			return;
		}
		selectedLevel += move;
		// The opposite levelMove keeps the old number on the label while it fades out.
		StartCoroutine_Auto(fadeOutThenIn(10, -move, 0));
		StartCoroutine_Auto(moveToLevels(selectedLevel, true));
		playCursor();
	}

	public virtual void updateCursorAnimation(float speed)
	{
		// At speed 10 the index rises by 10 per second, so it passes 10 and wraps to 0 after about
		// one second.
		indexCursor += Time.deltaTime * speed;
		if (!(indexCursor <= 10))
		{
			indexCursor = 0;
		}
	}

	public virtual System.Collections.IEnumerator sceneEnter()
	{
		busy = true;
		// The fade started with this coroutine is near black by 0.6 s, so the camera swap below
		// happens out of sight.
		yield return new WaitForSeconds(0.6f);
		menu = -1;
		camera1.enabled = false;
		camera2.enabled = true;
		door.animation["Default Take"].speed = 0.5f;
		door.animation.Play();
		float speed = 1;
		// Moves the hero 3 units per second along its local z until it passes entrancePosition.z,
		// while camera2 moves the opposite way in its own local space.
		while (hero.transform.position.z < entrancePosition.z)
		{
			yield return new WaitForSeconds(0.00005f);
			hero.transform.Translate(new Vector3(0, 0, 3) * Time.deltaTime * speed);
			camera2.transform.Translate(new Vector3(0, 0, -3) * Time.deltaTime * speed);
		}
		door.animation["Default Take"].speed = -0.5f;
		// Starts the reversed clip from its end so the door plays closed.
		door.animation["Default Take"].time = door.animation["Default Take"].length;
		door.animation.Play("Default Take");
		menu = 1;
		StartCoroutine_Auto(guiTransition(1, false));
		StartCoroutine_Auto(moveToLevels(1, true));
		selectedLevel = 1;
		busy = false;
	}

	public virtual System.Collections.IEnumerator moveToLevels(int pos, bool animation)
	{
		if (levelMovingBusy)
		{
			yield break;
		}
		busy = true;
		levelMovingBusy = true;
		Vector3 start = hero.transform.position;
		Vector3 destination = default(Vector3);
		Quaternion cameraStart = camera2.transform.rotation;
		Vector3 cameraStartP = camera2.transform.position;
		Quaternion cameraDestination = default(Quaternion);
		Vector3 cameraPosition = default(Vector3);
		// Levels 2 to 4 share one hero spot and differ only in camera pose. Any other pos leaves
		// all three targets at their default values.
		switch (pos)
		{
		case 1:
			destination = new Vector3(-9.12f, -5.5f, -6.23f);
			cameraDestination = Quaternion.Euler(355.62f, 241.46f, 0.06f);
			cameraPosition = new Vector3(-2.75f, -2.28f, -3.2f);
			break;
		case 2:
			destination = new Vector3(0, -5.5f, 0);
			cameraDestination = Quaternion.Euler(357.11f, 301.93f, 0);
			cameraPosition = new Vector3(-4.72f, -2.1f, 2.34f);
			break;
		case 3:
			destination = new Vector3(0, -5.5f, 0);
			cameraDestination = Quaternion.Euler(357.83f, 3.6f, 0);
			cameraPosition = new Vector3(-0.4f, -1.7f, 4.5f);
			break;
		case 4:
			destination = new Vector3(0, -5.5f, 0);
			cameraDestination = Quaternion.Euler(357.83f, 61.3f, 0);
			cameraPosition = new Vector3(2.1f, -1.6f, 1.8f);
			break;
		default:
			break;
		}
		float time = 0;
		// When animation is false the loop is skipped and the view snaps straight to the targets
		// below. Each pass waits at least one frame and adds 0.012, so it runs 84 times. At 60 fps
		// that takes about 1.4 s, and the last blend uses t = 0.996.
		while (!(time >= 1f) && animation != false)
		{
			yield return new WaitForSeconds(0.01f);
			hero.transform.position = Vector3.Lerp(start, destination, time);
			camera2.transform.position = Vector3.Lerp(cameraStartP, cameraPosition, time);
			camera2.transform.rotation = Quaternion.Lerp(cameraStart, cameraDestination, time);
			time += 0.012f;
		}
		// Snaps exactly to the targets, since the loop stops just short of t = 1.
		hero.transform.position = destination;
		camera2.transform.position = cameraPosition;
		camera2.transform.rotation = cameraDestination;
		levelMovingBusy = false;
		busy = false;
	}

	public virtual System.Collections.IEnumerator guiTransition(float speed, bool reverse)
	{
		// Ramps transparent up or down over about 1/speed seconds, then sets the exact end value.
		float i;
		if (!reverse)
		{
			i = 0;
			while (i < 1)
			{
				yield return new WaitForSeconds(0.005f);
				transparent = i;
				i += Time.deltaTime * speed;
			}
			transparent = 1;
		}
		else
		{
			float y = 1;
			while (y > 0)
			{
				yield return new WaitForSeconds(0.005f);
				transparent = y;
				y -= Time.deltaTime * speed;
			}
			transparent = 0;
		}
	}

	public virtual System.Collections.IEnumerator fadeScreen(float speed, bool fadeOut, bool fadeIn, float intervalBetween)
	{
		// Fades to black, waits intervalBetween, then fades back. With speed 2 and an interval of
		// 0.5, each ramp takes about 0.5 s, so the screen stays dark for about half a second in
		// the middle.
		if (fadeOut)
		{
			float i = 0;
			while (i < 1)
			{
				fadeAplha = i;
				yield return new WaitForSeconds(0.001f);
				i += speed * Time.deltaTime;
			}
			fadeAplha = 1;
		}
		yield return new WaitForSeconds(intervalBetween);
		if (fadeIn)
		{
			float v = 1;
			while (v > 0)
			{
				fadeAplha = v;
				yield return new WaitForSeconds(0.001f);
				v -= speed * Time.deltaTime;
			}
			fadeAplha = 0;
		}
	}

	public virtual System.Collections.IEnumerator fadeOutThenIn(float speed, int levelMove, int menuMove)
	{
		busy = true;
		// Stored so the label keeps its pre-change value until the label is invisible.
		movingLevel = levelMove;
		float v = 1;
		while (v > 0)
		{
			transparent = v;
			yield return new WaitForSeconds(0.001f);
			v -= speed * Time.deltaTime;
		}
		transparent = 0;
		movingLevel = 0;
		// The menu switch and arrow update happen at zero alpha, so the change is never seen. At
		// speed 10 each half takes about 0.1 s.
		menu += menuMove;
		sxArrow = !(selectedLevel == 1);
		dxArrow = !(selectedLevel == 4);
		float i = 0;
		while (i < 1)
		{
			transparent = i;
			yield return new WaitForSeconds(0.001f);
			i += speed * Time.deltaTime;
		}
		transparent = 1;
		busy = false;
	}

	public virtual System.Collections.IEnumerator waitAndLoad(float wait, string level)
	{
		yield return new WaitForSeconds(wait);
		// The scene name comes from the level, so level 3 loads "Level3".
		Application.LoadLevel(level);
	}

	public virtual string getStringNumber(int number)
	{
		string[] list = new string[] { "First", "Second", "Third", "Fourth", "Fifth" };
		// Builds PlayerPrefs key prefixes. For example, 3 gives "Third" and keys such as
		// "ThirdLevelTime"; anything outside 1..5 gives "???".
		return (!(number > 0 && number < 6)) ? "???" : list[number - 1];
	}

	public virtual void OnGUI()
	{
		try
		{
			GUI.color = new Color(1, 1, 1, 1);
			GUI.skin = skin;
			// Fonts scale with screen width: at 1920 px, labels and buttons get 57 and boxes 67.
			GUI.skin.label.fontSize = (int)(Screen.width * 0.030f);
			GUI.skin.button.fontSize = (int)(Screen.width * 0.030f);
			GUI.skin.box.fontSize = (int)(Screen.width * 0.035f);
			if (menu == 0)
			{
				GUI.Label(new Rect(0, 0 - Screen.height / 5, Screen.width, Screen.height), title);
				// The click is read before busy is checked, so a click during an animation does
				// nothing.
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2 + Screen.height / 6, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Start") && !busy)
				{
					StartCoroutine_Auto(sceneEnter());
					StartCoroutine_Auto(fadeScreen(2, true, true, 0.5f));
					playCursor();
				}
				// Debug builds show the debug-panel button; other builds show achievements only if
				// Google sign-in has not failed.
				if (CurtainCall.isDebug() && GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2 + Screen.height / 3, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Debug per nazisti"))
				{
					menu = 80;
					playCursor();
				}
				if (!CurtainCall.isDebug() && !CurtainCall.googleAuthenticatedFailed && GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2 + Screen.height / 3, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Achievements"))
				{
					Social.ShowAchievementsUI();
					playCursor();
				}
			}
			if (menu == 1)
			{
				GUILayout.Label("Completation: " + completationPercent + "%");
				// This alpha applies to every widget drawn after it, until the overlay code resets
				// GUI.color.
				Color levelColor = GUI.color;
				levelColor.a = transparent;
				GUI.color = levelColor;
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 10, Screen.width / 3, Screen.width / 12), "Level " + (selectedLevel + movingLevel)) && !busy)
				{
					StartCoroutine_Auto(fadeOutThenIn(10, 0, 1));
					playCursor();
				}
				if (dxArrow)
				{
					// Drawn with a negative width, the texture on the other side appears mirrored.
					GUI.DrawTexture(new Rect(Screen.width / 2 + Screen.width / 3, Screen.width / 3, Screen.width / 10, Screen.height / 10), animatedCursor[(int)indexCursor]);
				}
				if (sxArrow)
				{
					GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 3, Screen.width / 3, -(Screen.width / 10), Screen.height / 10), animatedCursor[(int)indexCursor]);
				}
				// selectedLevel stays 0 until sceneEnter ends, so the mode buttons appear only
				// after the hero arrives.
				if (selectedLevel != 0)
				{
					// Written on every pass, so Start reads the last chosen level when the scene
					// returns.
					GlobalLevelSettings.level = selectedLevel;
					if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 3 - Screen.width / 15, Screen.height / 2 + Screen.height / 4, Screen.width / 3, Screen.height / 5), "Normal Mode\nCompleted: " + PlayerPrefs.GetInt(getStringNumber(selectedLevel + movingLevel) + "LevelNormalPercent", 0) + "%") && !busy)
					{
						// Fades to black without fading back. The music fades over about 0.5 s,
						// and the level loads after 1 s.
						StartCoroutine_Auto(fadeScreen(1.5f, true, false, 0));
						GlobalLevelSettings.mode = 1;
						StartCoroutine_Auto(fadeOutMusic(2));
						StartCoroutine_Auto(waitAndLoad(1, "Level" + selectedLevel));
						playCursor();
					}
					if (GUI.Button(new Rect(Screen.width / 2 + Screen.width / 15, Screen.height / 2 + Screen.height / 4, Screen.width / 3, Screen.height / 5), "Perfect Mode\nCompleted: " + PlayerPrefs.GetInt(getStringNumber(selectedLevel + movingLevel) + "LevelPerfectPercent", 0) + "%") && !busy)
					{
						StartCoroutine_Auto(fadeScreen(1.5f, true, false, 0));
						GlobalLevelSettings.mode = 2;
						StartCoroutine_Auto(fadeOutMusic(2));
						StartCoroutine_Auto(waitAndLoad(1, "Level" + selectedLevel));
						playCursor();
					}
				}
			}
			if (menu == 2)
			{
				GUILayout.Label("Completation: " + completationPercent + "%");
				Color statsColor = GUI.color;
				statsColor.a = transparent;
				GUI.color = statsColor;
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 10, Screen.width / 3, Screen.width / 12), "Level " + (selectedLevel + movingLevel)) && !busy)
				{
					playCursor();
					StartCoroutine_Auto(fadeOutThenIn(10, 0, -1));
				}
				float sec = PlayerPrefs.GetFloat(getStringNumber(selectedLevel) + "LevelTime", 0);
				// For example, 3725.4 s gives 1 hour, 2 minutes and 5 seconds, shown as " 1 :  02
				// : 05"; hours are left out when zero.
				int hours = (int)sec / 3600;
				sec -= 3600 * hours;
				int min = (int)sec / 60;
				sec -= 60 * min;
				int seconds = (int)sec;
				string timeSpent = string.Empty;
				if (hours != 0)
				{
					timeSpent += " " + hours + " : ";
				}
				if ((min + string.Empty).Length == 1)
				{
					timeSpent += " 0" + min + " : ";
				}
				else
				{
					timeSpent += " " + min + " : ";
				}
				if ((seconds + string.Empty).Length == 1)
				{
					timeSpent += "0" + seconds;
				}
				else
				{
					timeSpent += seconds;
				}
				string message = getStringNumber(selectedLevel) + " Level Statistics\n\n" + "Time Spent: " + timeSpent + "\n\n" + "Total Jumps: " + PlayerPrefs.GetInt(getStringNumber(selectedLevel) + "LevelJumps", 0) + "\n\n" + "Total Attempts: " + PlayerPrefs.GetInt(getStringNumber(selectedLevel) + "LevelDeaths", 0);
				GUI.Box(new Rect(Screen.width / 2 - Screen.width / 4, Screen.height / 4, Screen.width / 2, Screen.height / 1.5f), message);
			}
			if (menu == 3)
			{
				menu = 1;
			}
			if (menu == 80)
			{
				// The debug panel clears PlayerPrefs and achievements, toggles
				// GlobalLevelSettings.debugPlayGod, shows achievements, starts sign-in and returns
				// to menu 0.
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2 - Screen.height / 2, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Cancella dati/achievement"))
				{
					PlayerPrefs.DeleteAll();
					AchievementManager.resetAllAchievements();
					playCursor();
				}
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2 - Screen.height / 3, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Invincibilita': " + GlobalLevelSettings.debugPlayGod))
				{
					GlobalLevelSettings.debugPlayGod = !GlobalLevelSettings.debugPlayGod;
					playCursor();
				}
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2 - Screen.height / 6, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Test pubblicita'"))
				{
					playCursor();
				}
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Mostra achievement"))
				{
					Social.ShowAchievementsUI();
					playCursor();
				}
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2 + Screen.height / 6, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Logga google play"))
				{
					Social.localUser.Authenticate(authentication);
					playCursor();
				}
				if (GUI.Button(new Rect(Screen.width / 2 - Screen.width / 6, Screen.height / 2 + Screen.height / 3, Screen.width / 4 + Screen.width / 10, Screen.width / 10), "Indietro"))
				{
					menu = 0;
					playCursor();
				}
			}
			// Drawn last so the black overlay covers every widget at fadeAplha.
			GUI.color = new Color(0, 0, 0, fadeAplha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
		}
		catch (System.Exception exception) 
		{
			// Any drawing exception is printed, and the frame index resets so the next pass draws
			// from frame 0.
			print(exception.Message);
			indexCursor = 0;
		}
	}

	/// <summary>
	/// Callback for Social.localUser.Authenticate; it only logs the outcome.
	/// </summary>
	public virtual void authentication(bool succes)
	{
		if (succes)
		{
			print("Loggato con: " + Social.localUser.userName + " ID: " + Social.localUser.id + " Minorenne: " + Social.localUser.underage);
		}
		else
		{
			print("Non loggato");
		}
	}

	public virtual void playCursor()
	{
		AudioSource.PlayClipAtPoint(cursor, new Vector3(0, 0, 0), 0.3f);
	}

	/// <summary>
	/// Lowers camera1's audio volume from 1 toward 0; at speed 2 this takes about 0.5 s.
	/// </summary>
	public virtual System.Collections.IEnumerator fadeOutMusic(float speed)
	{
		float i = 1;
		while (i > 0)
		{
			camera1.audio.volume = i;
			yield return new WaitForSeconds(0.001f);
			i -= Time.deltaTime * speed;
		}
	}

	/// <summary>
	/// Sets the static flag that makes Start reopen the level picker at GlobalLevelSettings.level.
	/// </summary>
	public static void setBackSettings(bool coming)
	{
		comingBack = coming;
	}

	public virtual void Main()
	{
	}
}
