// The example host's part of the engine: each scene the game loads, built in code with just the
// objects the scripts find by name or are handed in fields, and blank placeholder art and clips.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>The first scene.</summary>
	public const string First = "Curtain";

	/// <summary>
	/// Must run before Engine.Load, which fails on a scene name without a builder; running it again
	/// only overwrites the same entries.
	/// </summary>
	public static void Register ()
	{
		Engine.scenes [First] = Curtain;
		Engine.scenes ["Title"] = Title;
		for (int n = 1; n <= 4; n++) {
			// A fresh copy per pass, because the lambdas run later: capturing the shared n would
			// make all four build level 5, its value after the loop.
			int number = n;
			Engine.scenes ["Level" + n] = () => Level (number);
		}
		Engine.scenes ["Intro"] = Intro;
		Engine.scenes ["Tower Scene4"] = TowerScene;
		Engine.scenes ["2d runner tipo"] = Runner;
		Engine.scenes ["Select"] = Select;
	}

	static GameObject Make (string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		// The GameObject constructor adds the object to Engine.objects, so everything made here
		// belongs to the scene being built and is removed by the next Load.
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static GameObject Child (GameObject parent, string name)
	{
		// Made at the origin first; setting parent keeps the world position, so localPosition is
		// then zeroed to place the child exactly on its parent.
		GameObject o = Make (name);
		o.transform.parent = parent.transform;
		o.transform.localPosition = Vector3.zero;
		return o;
	}

	/// <summary>An object that others touch, named and tagged for what it is.</summary>
	static GameObject Feature (string name, string tag, float y, bool trigger = true)
	{
		GameObject o = Make (name, 0, y, 0, tag);
		// With trigger true, a contact sends OnTrigger messages; with false, as for Floor and
		// Jumper, it sends collision messages, unless the other collider is a trigger.
		o.AddComponent<Collider> ().isTrigger = trigger;
		return o;
	}

	static Texture Art (string name) { return new Texture { name = name }; }

	static AudioClip Clip (string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Returns the Camera component, not the object; callers reach the object through gameObject.
	/// </summary>
	static Camera Camera (string name, float x, float y, float z, bool music)
	{
		GameObject o = Make (name, x, y, z);
		if (music)
			o.AddComponent<AudioSource> ();
		return o.AddComponent<Camera> ();
	}

	static void Curtain ()
	{
		Make ("Curtain").AddComponent<CurtainCall> ().cursor = Clip ("Cursor");
	}

	static void Title ()
	{
		Camera camera1 = Camera ("camera1", 0, 0, -10, true);
		Camera camera2 = Camera ("camera2", 0, -3, -18, false);
		GameObject door = Make ("TowerBase");
		// A 2-second "Default Take" clip; Animation.Play() with no name plays the first clip, and
		// this is the only one.
		door.AddComponent<Animation> ().clips ["Default Take"] = new AnimationState { length = 2 };
		Make ("PathPrefab5");
		Make ("TitleTower").AddComponent<GenerateTitleTower> ();
		TitleScene title = Make ("TitleScene").AddComponent<TitleScene> ();
		title.camera1 = camera1;
		title.camera2 = camera2;
		title.hero = Make ("Hero", 0, -5.5f, -16);
		title.title = Art ("title");
		title.star1 = Art ("star1");
		title.star2 = Art ("star2");
		title.black = Art ("black");
		// Eleven frames, cursor0 to cursor10.
		title.animatedCursor = Enumerable.Range (0, 11).Select (i => Art ("cursor" + i)).ToArray ();
		title.cursor = Clip ("Cursor");
	}

	/// <summary>
	/// Shared by the levels and TowerScene, so the same path and tower names exist in both.
	/// </summary>
	static void Tower ()
	{
		Make ("PathPrefab1");
		Make ("PathPrefab2");
		Make ("Tower prefab4");
		Make ("Tower").AddComponent<GenerateTower> ();
	}

	static void Level (int number)
	{
		// Set before the dark zones below, which copy it as their lightColor; moving this line
		// later would give them the previous scene's light.
		RenderSettings.ambientLight = new Color (0.5f, 0.5f, 0.5f, 1);
		PersonalLevelSettings personal = Make ("PersonalLevelSettings").AddComponent<PersonalLevelSettings> ();
		personal.levelNumber = number;
		personal.yLimitCamera = 40;
		personal.yWalkingHeroEnd = 52;
		personal.xStartPathHeroEnd = new Vector2 (-8, 0);
		personal.xEndPathHeroEnd = new Vector2 (8, 0);
		Make ("GlobalLevelSettings").AddComponent<GlobalLevelSettings> ();

		// Tagged Player, which is the tag the Switch's EnableObjectOnTouch checks.
		GameObject hero = Make ("Hero", 0, 2, 19, "Player");
		Camera camera1 = Camera ("camera1", 0, 5, 0, true);
		Camera camera2 = Camera ("camera2", 0, 55, -10, false);
		// Disabled, so Camera.allCameras and the camera callbacks of Engine.Frame see only camera1
		// at the start.
		camera2.enabled = false;
		camera1.gameObject.AddComponent<SmoothLookAt> ().target = hero.transform;
		Hero2Script script = hero.AddComponent<Hero2Script> ();
		script.canJump = script.canSuperJump = script.canMidJump = true;
		script.lightsTriggers = script.hourglassTriggers = script.mirrorTriggers = true;
		script.camera1 = camera1;
		script.camera2 = camera2;
		script.levelLabel = Art ("levelLabel");
		script.numberLabel = Art ("numberLabel" + number);
		script.checkPointLabel = Art ("checkPointLabel");
		script.screen = Art ("white");
		script.black = Art ("black");
		script.jumpSound = Clip ("Jump");
		script.deathSound = Clip ("Death");
		script.jumperSound = Clip ("Jumper");
		script.midJumperSound = Clip ("MidJumper");
		script.hourglassSound = Clip ("Hourglass");
		script.mirrorSound = Clip ("Mirror");
		script.cursorSound = Clip ("Cursor");
		// X and Z are frozen, so Engine.Move zeroes those parts of the velocity and the hero moves
		// only along y; there is no gravity.
		hero.AddComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		// Engine.Contact refuses an object without an enabled collider, so every contact command
		// with the hero needs this.
		hero.AddComponent<Collider> ();
		Child (hero, "Head");
		Child (hero, "Body");
		Child (hero, "Transport").AddComponent<ParticleEmitter> ();
		Make ("Tracker");
		Tower ();

		Feature ("Floor", "Untagged", 0, false);
		Feature ("Dangerous", "Dangerous", 4).AddComponent<TutorialInfo> ().tutorialInfo = 0;
		Feature ("Check Point", "Check Point", 6);
		Feature ("Finish", "Finish", 52);
		GameObject jumper = Feature ("Jumper", "Jumper", 8, false);
		Child (jumper, "Light").AddComponent<ParticleEmitter> ();
		Child (jumper, "BouncingParticle").AddComponent<ParticleSystem> ();
		Child (Feature ("MidJumper", "MidJumper", 12), "Light").AddComponent<ParticleEmitter> ();
		Feature ("Smelly", "Smelly", 14);
		// Both zones sit at y 16, and each is tagged with its own name.
		foreach (string zone in new[] { "StartDark", "EndDark" }) {
			DarkZoneInfo dark = Feature (zone, zone, 16).AddComponent<DarkZoneInfo> ();
			dark.lightColor = RenderSettings.ambientLight;
			dark.darkColor = new Color (0.05f, 0.05f, 0.1f, 1);
		}
		// Hourglass2 is made first so the active Hourglass can be handed it as nextHourglass; the
		// inactive one sits at y 22, the active one at y 20.
		HourglassInfo second = Hourglass ("Hourglass2", hero, false, null);
		Hourglass ("Hourglass", hero, true, second.gameObject);
		Feature ("Mirror", "Mirror", 24);

		DisappearAnimation platform = Make ("Platform", 3, 10, 0).AddComponent<DisappearAnimation> ();
		platform.animationStyle = 1;
		platform.respawning = true;
		platform.respawningTime = 2;
		DisappearAnimation crate = Make ("Crate", -3, 10, 0).AddComponent<DisappearAnimation> ();
		crate.animationStyle = 1;
		crate.destroy = true;
		GameObject gear = Make ("Gear", 0, 30, 0);
		gear.AddComponent<Animation> ().clips ["Spin"] = new AnimationState { length = 1 };
		AlwaysAnimate always = gear.AddComponent<AlwaysAnimate> ();
		always.animationName = "Spin";
		always.animationMode = 1;
		Make ("Windmill", 0, 35, 0).AddComponent<Rotate> ().rotateSpeed = 30;
		GameObject pillar = Make ("Pillar", 3.7f, 0, -2.5f);
		// Without constraints, Engine.Move shifts the pillar 1 unit per second on each of x, y and
		// z; LockPosition is given lockX and lockZ.
		pillar.AddComponent<Rigidbody> ().velocity = new Vector3 (1, 1, 1);
		LockPosition locking = pillar.AddComponent<LockPosition> ();
		locking.lockX = locking.lockZ = true;
		Make ("Scenery", 0, 45, 0).AddComponent<AntiLag> ();
		GameObject secret = Make ("Secret", 0, 46, 0);
		// Inactive, so GameObject.Find misses it; the Switch is handed it directly as
		// objectToEnable.
		secret.SetActive (false);
		EnableObjectOnTouch enabler = Feature ("Switch", "Untagged", 44).AddComponent<EnableObjectOnTouch> ();
		enabler.tagCollision = "Player";
		enabler.objectToEnable = secret;
		GameObject fader = Make ("Fader");
		fader.AddComponent<GUITexture> ();
		fader.AddComponent<Fader> ();
	}

	static HourglassInfo Hourglass (string name, GameObject hero, bool active, GameObject next)
	{
		GameObject o = Feature (name, "Hourglass", active ? 20 : 22);
		o.AddComponent<Renderer> ();
		HourglassInfo info = o.AddComponent<HourglassInfo> ();
		info.hero = hero;
		info.alreadyActive = active;
		info.nextHourglass = next;
		return info;
	}

	static void Intro ()
	{
		Camera ("camera", 0, 5, 30, false);
		Make ("Hero", 0, 2, 19);
		Make ("HeroStartWalking", 0, 2, 5);
		Make ("Arrow", 0, 4, 19).AddComponent<Arrow_Indicator> ().enabled = false;
		Make ("LevelIntroduction").AddComponent<LevelIntroductionScene> ().black = Art ("black");
	}

	static void TowerScene ()
	{
		Tower ();
		Feature ("Floor", "Untagged", 0, false);
		GameObject hero = Make ("Hero", 0, 1, 10);
		// Starts grounded on Floor at y 0; CharacterController.Move then drops any downward motion
		// until a move goes up.
		hero.AddComponent<CharacterController> ().isGrounded = true;
		hero.AddComponent<JumpHero> ();
		Camera ("Camera", 0, 2, 0, false).gameObject.AddComponent<WatchingCamera> ();
		Make ("Axis").AddComponent<BiAsse> ();
		GameObject door = Make ("Door", 0, 0, 5);
		door.AddComponent<Animation> ().clips ["Open"] = new AnimationState { length = 1 };
		door.AddComponent<DoorAnimation> ();
		GameObject sign = Make ("Sign", 2, 0, 5);
		sign.AddComponent<Animation> ().clips ["Swing"] = new AnimationState { length = 1 };
		sign.AddComponent<TestAni> ();
		GameObject ball = Make ("PlayerBall", 0, 1, -3);
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<PlayerBall> ().particle = Make ("Sparkle");
		ball.AddComponent<PlayerBall_Control> ();
	}

	static void Runner ()
	{
		GameObject hero = Make ("Hero", 0, 1, 0);
		hero.AddComponent<Rigidbody2D> ();
		hero.AddComponent<Collider> ();
		hero.AddComponent<HeroScript> ();
		Make ("Cube").AddComponent<Collider> ();
		Make ("Cube1", 5, 1, 0).AddComponent<Collider> ();
		Make ("SpawnTerrain").AddComponent<SpawnTerrain> ();
		// Feature places it at y 1 on the centre line; the position is then replaced, putting it
		// at x 30.
		Feature ("Dangerous", "Dangerous", 1, false).transform.position = new Vector3 (30, 1, 0);
		GameObject body = Make ("Body", 10, 1, 0);
		body.AddComponent<Rigidbody2D> ();
		body.AddComponent<Collider> ();
		body.AddComponent<AudioSource> ();
		body.AddComponent<NewBehaviourScript> ();
	}

	static void Select ()
	{
		Make ("LevelSelect").AddComponent<LevelSelect> ();
	}
}
