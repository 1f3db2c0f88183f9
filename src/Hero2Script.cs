/*
 * Drives the player character of a Unity level: each frame it moves the body sideways, spins it,
 * and applies its own vertical speed for jumps, while collision and trigger handlers react to
 * tagged objects for landing, super jumps, mid-air jumps, dark zones, hourglasses that reverse
 * direction, mirrors, checkpoints, hazards and the finish. Progress and counters go to the static
 * GlobalLevelSettings, to PlayerPrefs and to AchievementManager. The death and end flags stop
 * Update and pick what OnGUI draws: level labels, a retry menu after a death, a quit confirmation,
 * or the end-of-level stats. Fades, the mirror flash, the checkpoint popup and the closing
 * animation run as coroutines that write alpha fields which OnGUI reads every frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Hero2Script : MonoBehaviour {
	
	/// <summary>
	/// When true, Smelly and Dangerous triggers have no effect; a Dangerous hit only prints the
	/// position to the log.
	/// </summary>
	public bool playGod;
	public bool instantWin;
	public bool canJump;
	public bool canSuperJump;
	public bool canMidJump;
	public bool lightsTriggers;
	public bool hourglassTriggers;
	public bool mirrorTriggers;
	public GUISkin skin;
	public GameObject midJumperEffect;
	public Texture levelLabel;
	public Texture numberLabel;
	public Texture checkPointLabel;
	public Texture screen;
	private float alphaScreen;
	public AudioClip jumpSound;
	public AudioClip deathSound;
	public AudioClip jumperSound;
	public AudioClip midJumperSound;
	public AudioClip hourglassSound;
	public AudioClip mirrorSound;
	public AudioClip cursorSound;
	/// <summary>
	/// Jumps still available: landing sets it to 1, a Jumper sets it to 0, and Update only accepts
	/// a jump while it is above 0.
	/// </summary>
	private int jumping;
	private bool landed;
	private bool death;
	private GameObject tracker;
	private bool isMidJumping;
	private bool reversedTime;
	/// <summary>
	/// Vertical speed in units per second, used as the Y part of the Translate in Update; a jump
	/// adds 11, a Jumper sets 16, and it drops by 10 per second while airborne.
	/// </summary>
	private float gravity;
	private bool showStats;
	private bool end;
	private float distanceFromFloor;
	public Camera camera1;
	public Camera camera2;
	/// <summary>
	/// Alpha shared by the checkpoint popup and the end stats box; checkPointPopup and fadeGUI both
	/// write it.
	/// </summary>
	private float transparency;
	private bool confirmExit;
	private GameObject currentMidJumper;
	/// <summary>
	/// Id of the tutorial hazard that caused the last deaths, or -1; with tutorialCount it counts
	/// repeated deaths on the same hazard.
	/// </summary>
	private int tutorialInfo;
	private int tutorialCount;
	private GameObject currentCheckpoint;
	public Texture black;
	private float blackAlpha;
	/// <summary>
	/// Deaths left before OnGUI requests an interstitial; Random.Range with ints excludes the max,
	/// so the first value is 11 to 18.
	/// </summary>
	private int adsDeath;
	
	private readonly bool testDordelin = false;
	private readonly bool testPelletra = false;
	
	private bool pause;
	private bool departing;
	
	public virtual void Start() {
		transparency = 0;
		// Mode 3 runs the whole level at triple speed and any other mode at double speed; endScene
		// puts it back to 1.
		if (GlobalLevelSettings.mode == 3) {
			Time.timeScale = 3;
		}
		else {
			Time.timeScale = 2;
		}
		jumping = 1;
		death = false;
		tracker = GameObject.Find("Tracker");
		isMidJumping = false;
		gravity = 0;
		landed = true;
		reversedTime = false;
		GlobalLevelSettings.running = true;
		// Skips play entirely: the level counts as finished at once and the closing animation
		// starts.
		if (instantWin) {
			GlobalLevelSettings.running = false;
			end = true;
			StartCoroutine(endScene());
		}
		alphaScreen = 0;
		blackAlpha = 0;
		confirmExit = false;
		tutorialInfo = -1;
		tutorialCount = 0;
		adsDeath = Random.Range(11, 19);
		if (CurtainCall.isDebug() && GlobalLevelSettings.debugPlayGod) {
			playGod = true;
		}
	}
	
	public virtual void Update() {
		// Falling below Y -10 counts as a death without touching the death counters: the body goes
		// to a fixed point and the retry menu appears.
		if(transform.position.y < -10) {
			rigidbody.velocity = new Vector3(0,0,0);
			if (!death) {
				death = true;
				reversedTime = false;
				transform.position = new Vector3(0f, 2f, 19f);
			}
		}
		// Once dead or finished, the player gets no input or movement, so the retry button or the
		// end scene is the only way forward.
		if (death || end) {
			return;
		}
		if (canJump && jumping > 0) {
			if (Input.GetKeyDown("space") || (Input.touchCount == 1 && Input.touches[0].phase == TouchPhase.Began)) {
				landed = false;
				// On a normal jump 11 is added to the current vertical speed; inside a MidJumper
				// the speed is zeroed first, so the jump is the same whether the body is rising or
				// falling.
				if (!isMidJumping) {
					gravity += 11;
					playSound("Jump");
				}
				else {
					rigidbody.velocity = new Vector3(0, 0, 0);
					gravity = 0;
					gravity += 11;
					if (currentMidJumper) {
						((ParticleEmitter)currentMidJumper.transform.Find("Light").GetComponent(typeof(ParticleEmitter))).Emit(1);
					}
					playSound("MidJumper");
				}
				jumping--;
				GlobalLevelSettings.jumps++;
				GlobalLevelSettings.lastJumps++;
			}
		}
		// Simple gravity: with a 11 jump and 10 per second loss the body rises for 1.1 s of game
		// time before falling.
		if(!landed) {
			gravity -= 10 * Time.deltaTime;
		}
		else {
			gravity = 0;
		}
		// Movement is in local space, 5 units per second along X with 15 degrees per second of
		// spin; an hourglass flips both signs so the player travels and turns the other way.
		if (!reversedTime) {
			transform.Translate(new Vector3(5, gravity, 0) * Time.deltaTime);
			transform.Rotate(new Vector3(0, 15, 0) * Time.deltaTime);
		}
		else {
			transform.Translate(new Vector3(-5, gravity, 0) * Time.deltaTime);
			transform.Rotate(new Vector3(0, -15, 0) * Time.deltaTime);
		}
		distanceFromFloor = 0;
	}
	
	public virtual void OnCollisionEnter(Collision coll) {
		// Any untagged surface counts as floor and gives back exactly one jump.
		if(coll.transform.tag == "Untagged") {
			landed = true;
			gravity = 0;
			jumping = 1;
		}
		// A Jumper launches at speed 16 and removes the jump, so the player cannot jump again
		// until the next landing.
		if(coll.transform.tag == "Jumper" && canSuperJump) {
			landed = false;
			rigidbody.velocity = new Vector3(0, 0, 0);
			gravity = 0;
			gravity += 16;
			jumping = 0;
			((ParticleEmitter)coll.gameObject.transform.Find("Light").GetComponent(typeof(ParticleEmitter))).Emit(1);
			((ParticleSystem)coll.gameObject.transform.Find("BouncingParticle").GetComponent(typeof(ParticleSystem))).Play();
			playSound("Jumper");
		}
	}
	
	/// <summary>
	/// Repeats the launch while contact lasts, so a body resting on a Jumper is pushed off again
	/// instead of staying on it.
	/// </summary>
	public virtual void OnCollisionStay(Collision coll) {		
		if(coll.transform.tag == "Jumper" && canSuperJump) {
			landed = false;
			rigidbody.velocity = new Vector3(0, 0, 0);
			gravity = 0;
			gravity += 16;
			jumping = 0;
		}
	}
	
	public virtual void OnTriggerEnter(Collider coll) {
		if (death) {
			return;
		}
		// Destroys only the Collider component, so it can't trigger twice, and speeds the game up
		// by 0.1 each time, e.g. from 2 to 2.1.
		if(coll.transform.tag == "Smelly" && !playGod) {
			Destroy(coll);
			Time.timeScale += 0.1f;
		}
		// Entering a MidJumper restores one jump; Update then treats it as a mid-air jump until
		// OnTriggerExit clears isMidJumping.
		if(coll.transform.tag == "MidJumper" && canMidJump) {
			jumping = 1;
			currentMidJumper = coll.gameObject;
			isMidJumping = true;
		}
		if(coll.transform.tag == "StartDark" && lightsTriggers) {
			// Each dark zone darkens only once: it is disabled before the fade starts, and
			// DarkZoneInfo holds both colours.
			if(((DarkZoneInfo)coll.GetComponent(typeof(DarkZoneInfo))).isEnabled()) {
				((DarkZoneInfo)coll.GetComponent(typeof(DarkZoneInfo))).setEnabled(false);
				StartCoroutine(colorFading(((DarkZoneInfo)coll.GetComponent(typeof(DarkZoneInfo))).lightColor, ((DarkZoneInfo)coll.GetComponent(typeof(DarkZoneInfo))).darkColor));
			}
		}
		// Leaving a dark zone always fades back, with no check of lightsTriggers.
		if(coll.transform.tag == "EndDark") {
			StartCoroutine(colorFading(((DarkZoneInfo)coll.GetComponent(typeof(DarkZoneInfo))).darkColor, ((DarkZoneInfo)coll.GetComponent(typeof(DarkZoneInfo))).lightColor));
		}
		if(coll.transform.tag == "Hourglass" && hourglassTriggers) {
			// Hourglasses form a chain: the touched one turns itself off and fades out, then
			// enables and shows nextHourglass, so each one reverses direction only once.
			if(((HourglassInfo)coll.GetComponent(typeof(HourglassInfo))).isTriggerEnabled()) {
				reversedTime = !reversedTime;
				((HourglassInfo)coll.GetComponent(typeof(HourglassInfo))).setTriggerEnabled(false);
				StartCoroutine(((HourglassInfo)coll.GetComponent(typeof(HourglassInfo))).disappear(1));
				if(((HourglassInfo)coll.GetComponent(typeof(HourglassInfo))).nextHourglass) {
					((HourglassInfo)((HourglassInfo)coll.GetComponent(typeof(HourglassInfo))).nextHourglass.GetComponent(typeof(HourglassInfo))).setTriggerEnabled(true);
					StartCoroutine(((HourglassInfo)((HourglassInfo)coll.GetComponent(typeof(HourglassInfo))).nextHourglass.GetComponent(typeof(HourglassInfo))).appear(1));
				}
				playSound("Hourglass");
			}
		}
		// Each Mirror trigger starts a flash that flips the camera's mirroring, so passing two
		// mirrors brings the view back.
		if(coll.transform.tag == "Mirror" && mirrorTriggers) {
			StartCoroutine(mirror());
		}
		// Checkpoints only work in mode 1, and touching the same one again is ignored; the saved
		// position and angles are what Retry restores.
		if(coll.transform.tag == "Check Point" && GlobalLevelSettings.mode == 1 && currentCheckpoint != coll.gameObject) {
			currentCheckpoint = coll.gameObject;
			GlobalLevelSettings.px = transform.position.x;
			GlobalLevelSettings.py = transform.position.y;
			GlobalLevelSettings.pz = transform.position.z;
			GlobalLevelSettings.rx = transform.rotation.eulerAngles.x;
			GlobalLevelSettings.ry = transform.rotation.eulerAngles.y;
			GlobalLevelSettings.rz = transform.rotation.eulerAngles.z;
			StartCoroutine(checkPointPopup());
		}
		if(coll.transform.tag == "Finish") {
			GlobalLevelSettings.running = false;
			end = true;
			// Marks the level cleared under a key built from the level and mode, e.g. level 2 in
			// mode 1 gives "SecondLevelNormal".
			PlayerPrefs.SetInt(getStringNumber(GlobalLevelSettings.level) + "Level" + getStringMode(GlobalLevelSettings.mode), 1);
			StartCoroutine(endScene());
			// A finish reached while mirrored starts one more mirror flash so the end scene is
			// shown unmirrored.
			if(((SmoothLookAt)camera1.GetComponent(typeof(SmoothLookAt))).mirroring) {
				StartCoroutine(mirror());
			}
			AchievementManager.unlockLevelAchievement(GlobalLevelSettings.level, GlobalLevelSettings.mode);
			AchievementManager.updateJumpsAchievement();
			AchievementManager.updateDeathAchievement();
			PlayerPrefs.SetInt("ShowInterstitial", 1);
		}
		// Death: rotation is frozen but position is not, so the relative force throws the body
		// back, and with the collider off it falls until Update's Y -10 check moves it.
		if(coll.transform.tag == "Dangerous" && !playGod) {
			gravity = 0;
			death = true;
			GlobalLevelSettings.death++;
			GlobalLevelSettings.lastDeath++;
			GlobalLevelSettings.running = false;
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			collider.enabled = false;
			((SmoothLookAt)camera1.GetComponent(typeof(SmoothLookAt))).setLooking(false);
			reversedTime = false;
			rigidbody.velocity = new Vector3(0, 0, 0);
			rigidbody.AddRelativeForce(new Vector3(-200f, 300f, -200f));
			isMidJumping = false;
			currentMidJumper = null;
			// Camera mirroring and dark-zone lighting are undone so the retry starts with normal
			// view and light.
			if(((SmoothLookAt)camera1.GetComponent(typeof(SmoothLookAt))).mirroring) {
				StartCoroutine(mirror());
			}
			if(RenderSettings.ambientLight != GlobalLevelSettings.normalColor) {
				StartCoroutine(colorFading(RenderSettings.ambientLight, GlobalLevelSettings.normalColor));
			}
			// Consecutive deaths on hazards with the same TutorialInfo id raise tutorialCount; a
			// different id restarts it at 1 and a hazard without TutorialInfo clears both.
			if (coll.GetComponent(typeof(TutorialInfo))) {
				if (tutorialInfo == -1) {
					tutorialInfo = ((TutorialInfo)coll.GetComponent(typeof(TutorialInfo))).tutorialInfo;
					tutorialCount++;
				}
				else if (((TutorialInfo)coll.GetComponent(typeof(TutorialInfo))).tutorialInfo == tutorialInfo) {
					tutorialCount++;
				}
				else {
					tutorialInfo = ((TutorialInfo)coll.GetComponent(typeof(TutorialInfo))).tutorialInfo;
					tutorialCount = 1;
				}
			}
			else {
				tutorialInfo = -1;
				tutorialCount = 0;
			}
			playSound("Death");
			if (PlayerPrefs.GetInt("FirstDeathAchievement", 0) == 0) {
				AchievementManager.unlockDeathAchievement(1);
				PlayerPrefs.SetInt("FirstDeathAchievement", 1);
			}
			// Counts down to 0 and stops there; OnGUI sees 0 and resets it.
			if (adsDeath > 0) {
				adsDeath--;
			}
			PlayerPrefs.SetInt("ShowAds", 1);
		}
		if(coll.transform.tag == "Dangerous" && playGod) {
			print("Saresti morto: " + transform.position);
		}
	}
	
	public virtual void OnTriggerExit(Collider coll) {
		// Leaving the MidJumper takes one jump away, so an unused mid-air jump is not kept; if it
		// was used, jumping goes to -1 and stays blocked until the next landing.
		if(coll.transform.tag == "MidJumper" && canMidJump && !death) {
			isMidJumping = false;
			jumping--;
			currentMidJumper = null;
		}
	}
	
	public virtual void OnGUI() {
		GUI.skin = skin;
		// Font sizes scale with screen width, e.g. 4% of an 800-pixel-wide screen gives 32-pixel
		// labels.
		GUI.skin.label.fontSize = (int)(Screen.width * 0.04f);
		GUI.skin.button.fontSize = (int)(Screen.width * 0.03f);
		GUI.skin.box.fontSize = (int)(Screen.width * 0.04f);
		GUI.skin.button.fontSize = (int)(Screen.width * 0.035f);
		if (!end) {
			GUI.Label(new Rect(0, 0, Screen.width / 5, Screen.height / 6), levelLabel);
			GUI.Label(new Rect(Screen.width / 10, 0, Screen.width / 5, Screen.height / 6), numberLabel);
		}
		if (!end && testDordelin && GUI.Button(new Rect(Screen.width - Screen.width / 3, 0, Screen.width / 3, Screen.height / 6), "Vinci")) {
			GlobalLevelSettings.running = false;
			end = true;
			StartCoroutine(endScene());
		}
		if(death && testPelletra && GUI.Button(new Rect(Screen.width - Screen.width / 3, 0, Screen.width / 3, Screen.height / 6), "Invincibilita': " + playGod)) {
			playGod = !playGod;			
		}
		// The checkpoint label is drawn every frame but only shows while checkPointPopup raises
		// transparency.
		GUI.color = new Color(1, 1, 1, transparency);		
		if (!end) {
			GUI.Label(new Rect(0, Screen.height / 2, Screen.width, Screen.height / 3), checkPointLabel);
		}
		GUI.color = new Color(1, 1, 1, 1);
		if (confirmExit) {
			var exit = "Do you really want to quit?";
			if(GlobalLevelSettings.mode == 1) {
				exit += "";
			}
			GUI.Label(new Rect(0, Screen.height / 2 - Screen.height / 10, Screen.width, Screen.height / 10), exit);
			if (GUI.Button(new Rect(Screen.width / 5, Screen.height / 1.7f, Screen.width / 4, Screen.height / 6), "Yes")) {
				StartCoroutine(backToTitle());
				playSound("Cursor");
				StartCoroutine(fadeOutMusic(2));
				AchievementManager.updateJumpsAchievement();
				AchievementManager.updateDeathAchievement();
				PlayerPrefs.SetInt("ShowAds", 0);
			}
			if (GUI.Button(new Rect(Screen.width / 5 + Screen.width / 3, Screen.height / 1.7f, Screen.width / 4, Screen.height / 6), "No")) {
				confirmExit = false;
				playSound("Cursor");
			}
		}
		// The retry menu only appears after a death, not during the end scene or while the quit
		// confirmation is open.
		if (death && !end && !confirmExit) {	
			if(!string.IsNullOrEmpty(getTutorialMessage())) {
				GUI.Label(new Rect(0, Screen.height / 1.5f, Screen.width, Screen.height / 3), getTutorialMessage());
			}
			if (GUI.Button(new Rect(Screen.width / 2.5f, Screen.height / 3, Screen.width / 4, Screen.height / 6), "Retry")) {
				collider.enabled = true;
				// Restores the play constraints: X and Z position and rotation frozen, so the
				// rigidbody itself can only move vertically.
				rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				Vector3 position = transform.position;
				position.x = GlobalLevelSettings.px;
				position.y = GlobalLevelSettings.py;
				position.z = GlobalLevelSettings.pz;
				transform.position = position;
				Quaternion rotation = transform.rotation;
				Vector3 angles = rotation.eulerAngles;
				// Only the Y angle is restored from the checkpoint; the stored X and Z angles are
				// not used here.
				angles.y = GlobalLevelSettings.ry;
				rotation.eulerAngles = angles;
				transform.rotation = rotation;
				gravity = 0;
				rigidbody.velocity = new Vector3(0, 0, 0);
				((SmoothLookAt)camera1.GetComponent(typeof(SmoothLookAt))).setLooking(true);
				death = false;
				landed = true;
				GlobalLevelSettings.running = true;
				camera1.transform.LookAt(transform.GetChild(0));
				playSound("Cursor");
				PlayerPrefs.SetInt("ShowAds", 0);
			}
			if (GUI.Button(new Rect(Screen.width / 2.5f, Screen.height / 2, Screen.width / 4, Screen.height / 6), "Quit")) {
				confirmExit = true;
				playSound("Cursor");
			}
			// After the countdown of deaths reaches 0 an interstitial is flagged and a new
			// countdown of 21 to 28 deaths starts.
			if (adsDeath == 0) {
				PlayerPrefs.SetInt("ShowInterstitial", 1);
				adsDeath = Random.Range(21, 29);
			}
		}
		if (showStats) { 
			GUI.color = new Color(1, 1, 1, transparency);
			string stats = string.Empty;
			stats += "Level " + GlobalLevelSettings.level + " Completed!\n\n";
			switch (GlobalLevelSettings.mode)
			{
				case 1:
				{
					stats += "-Normal Mode-";
					break;
				}
				case 2:
				{
					stats += "-Perfect Mode-";
					break;
				}
				case 3:
				{
					stats += "-Insane Mode-";
					break;
				}
				default:
				{
					stats += "-??????????-";
					break;
				}
			}
			stats += "\n\nTime:";
			float time = GlobalLevelSettings.time;			
			// Splits seconds into parts, e.g. 3725.4 gives hour 1, minutes 2, seconds 5 and the
			// text " 1 :  02 : 05"; the hour part is skipped when it is 0.
			int hour = (int) (time / 3600);
			time -= (3600 * hour);
			int minutes = (int) (time / 60);
			time -= (60 * minutes);
			int seconds = (int) time;
			string timeSpent = string.Empty;
			if(hour != 0) {
				timeSpent += " " + hour + " : ";
			}
			// Pads single-digit minutes and seconds with a leading zero by checking the length of
			// their text.
			if((minutes + string.Empty).Length == 1) {
				timeSpent += " 0" + minutes + " : ";	
			} else {
				timeSpent += " " + minutes + " : ";
			}
			if((seconds + string.Empty).Length == 1) {
				timeSpent += "0" + seconds;
			} else {
				timeSpent += seconds;
			}
			stats += " " + timeSpent;
			stats += "\n\nAttempts: ";
			stats += " " + GlobalLevelSettings.death;
			stats += "\n\nJumps: ";
			stats += GlobalLevelSettings.jumps;
			GUI.skin.box.fontSize = (int)(Screen.width * 0.03f);
			GUI.Box(new Rect(Screen.width / 3, Screen.height / 8, Screen.width / 3, Screen.height / 1.6f), stats);
			if (GUI.Button(new Rect(Screen.width / 5, Screen.height - Screen.height / 5, Screen.width / 4, Screen.height / 6), "Restart")) {
				StartCoroutine(reloadLevel());
				playSound("Cursor");
				StartCoroutine(fadeOutMusic(2));
			}
			if (GUI.Button(new Rect(Screen.width / 5 + Screen.width / 3, Screen.height - Screen.height / 5, Screen.width / 4, Screen.height / 6), "Quit")) {
				StartCoroutine(backToTitle());
				playSound("Cursor");
				StartCoroutine(fadeOutMusic(2));
			}
		}
		// The overlays are drawn last so the mirror flash and the black fade cover everything
		// else.
		GUI.color = new Color(1, 1, 1, alphaScreen);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), screen);
		GUI.color = new Color(0, 0, 0, blackAlpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
	}
	
	/// <summary>
	/// Closing animation at normal speed: the second camera takes over and the body is placed at
	/// the stored start point, using xBegin's x and y as world X and Z.
	/// </summary>
	public virtual IEnumerator endScene() {
		Time.timeScale = 1;
		camera1.enabled = false;
		transform.rotation = Quaternion.Euler(0, 180, 0);
		transform.position = new Vector3(GlobalLevelSettings.xBegin.x, GlobalLevelSettings.yEnd, GlobalLevelSettings.xBegin.y);
		camera2.enabled = true;
		departing = false;
		// About 100 steps of 0.01, each waiting at least one frame, slide the body to (0, yEnd,
		// 0); past 0.98 the departure effect starts, and the departing flag keeps it to one run.
		for (float i = 0; i < 1; i += 0.01f) {
			transform.position = Vector3.Lerp(new Vector3(GlobalLevelSettings.xBegin.x, GlobalLevelSettings.yEnd, GlobalLevelSettings.xBegin.y), new Vector3(0, GlobalLevelSettings.yEnd, 0), i);
			if((i > 0.98f) && !departing) {
				StartCoroutine(depart());
			}
			yield return new WaitForSeconds(0.005f);
		}
		// The stats box only appears after the slide is over, then fades in.
		showStats = true;
		StartCoroutine(fadeGUI());
	}
	
	public virtual IEnumerator depart() {
		departing = true;
		float speed = 3;
		((ParticleEmitter)transform.Find("Transport").GetComponent(typeof(ParticleEmitter))).Emit(1);
		// Takes about a third of a second: X scale goes from 1.5 toward 1 while Z scale goes from
		// 1 to 0, then child 1 is hidden.
		for (float i = 1; i > 0; i -= speed * Time.deltaTime) {
			Vector3 scale = transform.localScale;
			scale.x = 1 + i / 2;
			scale.z = i;
			transform.localScale = scale;
			yield return new WaitForSeconds(0.005f);
		}
		transform.GetChild(1).gameObject.SetActive(false);
	}
	
	public virtual void calculatingScene() {	
	}
	
	public virtual IEnumerator colorFading(Color beginColor, Color endColor) {
		float speed = 1;
		// The step is deltaTime, so the fade lasts about one second of game time and ends on the
		// exact end colour.
		for (float i = 0; i < 1; i += speed * Time.deltaTime) {
			RenderSettings.ambientLight = Color.Lerp(beginColor, endColor, i);
			yield return new WaitForSeconds(0.005f);
		}
		RenderSettings.ambientLight = endColor;
	}
	
	public virtual IEnumerator mirror() {
		playSound("Mirror");
		float speed = 4;
		// The flash fades in over about 0.25 s, the mirroring is flipped while the screen is fully
		// covered, and then it fades out again.
		for (float i = 0; i < 1; i += speed * Time.deltaTime) {
			alphaScreen = i;
			yield return new WaitForSeconds(0.001f);
		}
		alphaScreen = 1;
		((SmoothLookAt)camera1.GetComponent(typeof(SmoothLookAt))).mirroring = !((SmoothLookAt)camera1.GetComponent(typeof(SmoothLookAt))).mirroring;
		for (float i = 1; i > 0; i -= speed * Time.deltaTime) {
			alphaScreen = i;
			yield return new WaitForSeconds(0.001f);
		}
		alphaScreen = 0;
	}
	
	/// <summary>
	/// Fades the checkpoint label in over about 0.5 s, holds it for 1 s, then fades it out over
	/// about 0.5 s.
	/// </summary>
	public virtual IEnumerator checkPointPopup() {
		float speed = 2;
		for (float i = 0; i < 1; i += speed * Time.deltaTime) {
			transparency = i;
			yield return new WaitForSeconds(0.001f);
		}
		transparency = 1;
		yield return new WaitForSeconds(1);
		for (float i = 1; i > 0; i -= speed * Time.deltaTime) {
			transparency = i;
			yield return new WaitForSeconds(0.001f);
		}
		transparency = 0;
	}
	
	public virtual IEnumerator fadeGUI() {
		// Uses a fixed 50 steps, each at least one frame, rather than a timed rate.
		for (float i = 0; i < 1; i += 0.02f) {
			transparency = i;
			yield return new WaitForSeconds(0.005f);
		}
		transparency = 1;
	}
	
	public virtual IEnumerator backToTitle() {
		// The fade to black runs next to the one-second wait, so the screen is dark when the Title
		// scene loads.
		StartCoroutine(fadeScreen(1, true, false, 0));
		yield return new WaitForSeconds(1);
		TitleScene.setBackSettings(true);
		Application.LoadLevel("Title");
	}
	
	public virtual IEnumerator reloadLevel() {
		StartCoroutine(fadeScreen(1, true, false, 0));
		yield return new WaitForSeconds(1);
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	/// <summary>
	/// Returns a hint only in mode 1 after three or more deaths in a row on the same tutorial
	/// hazard; the id is an index into two messages, so it must be 0 or 1.
	/// </summary>
	public virtual string getTutorialMessage() {
		if(GlobalLevelSettings.mode != 1) {
			return null;
		}
		var tutorialMessages = new string[] {"Tap to the right time", "Diocaneeee!"};
		if(tutorialInfo != -1 && tutorialCount >= 3) {
			return tutorialMessages[tutorialInfo];
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// Optional fade to black, then a wait of intervalBetween, then an optional fade back; speed is
	/// alpha per second, so 1 gives about one second per fade.
	/// </summary>
	public virtual IEnumerator fadeScreen(float speed, bool fadeOut, bool fadeIn, float intervalBetween) {
		if (fadeOut) {
			for (float i = 0; i < 1; i += speed * Time.deltaTime) {
				blackAlpha = i;
				yield return new WaitForSeconds(0.001f);
			}
			blackAlpha = 1;
		}
		yield return new WaitForSeconds(intervalBetween);
		if (fadeIn) {
			for (float i = 1; i > 0; i -= speed * Time.deltaTime) {
				blackAlpha = i;
				yield return new WaitForSeconds(0.001f);
			}
			blackAlpha = 0;
		}
	}
	
	public virtual void playSound(string sound) {
		// The two arrays are matched by index, so a name plays the clip at the same position; an
		// unknown name plays nothing.
		var sounds = new string[] {"Jump", "Death", "Jumper", "MidJumper", "Hourglass", "Mirror", "Cursor"};
		AudioClip[] clips = new AudioClip[] {jumpSound, deathSound, jumperSound, midJumperSound, hourglassSound, mirrorSound, cursorSound};
		for (var i = 0; i < sounds.Length; i++) {
			if (sound == sounds[i]) {
				AudioSource.PlayClipAtPoint(clips[i], transform.localPosition, 0.3f);
			}
		}
	}
	
	public virtual IEnumerator fadeOutMusic(float speed) {
		// Lowers the music on the first camera from 1 at speed per second, so 2 takes about half a
		// second.
		for (float i = 1; i > 0.0f; i -= Time.deltaTime * speed) {
			camera1.audio.volume = i;
			yield return new WaitForSeconds(0.001f);
		}
	}

	public virtual string getStringNumber(int number) {
		var numbers = new string[] {"First", "Second", "Third", "Fourth", "Fifth"};
		// Numbers 1 to 5 map to words; any other number gives "???".
		if(number > 0 && number < 6) {
			return numbers[number - 1];
		}
		return "???";
	}
	
	public virtual string getStringMode(int number) {
		var modes = new string[] {"Normal", "Perfect", "Insane"};
		// Modes 1 to 3 map to names; any other mode gives "???".
		if(number > 0 && number < 4) {
			return modes[number - 1];
		}
		return "???";
	}
	
	/// <summary>
	/// Read-only accessors for the movement and state fields kept above.
	/// </summary>
	public virtual float getGravity() {
		return gravity;
	}
	
	public virtual bool isLanded() {
		return landed;
	}
	
	public virtual bool isDead() {
		return death;
	}
	
	public virtual bool isEnd() {
		return end;
	}
	
	public virtual float getDistanceFromFloor() {
		return distanceFromFloor;
	}
	
	public virtual void Main() {
	}
}
