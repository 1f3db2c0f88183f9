// One short test a job of shared/JOBS.md, played from the example's scenes.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a scene with Play.Begin or Play.ToPicker and then drives frames with Play.Run's
/// text commands. The asserts read the stubs' static state as the last command left it:
/// PlayerPrefs.values, Social.progress, Time.timeScale and the lines GUI.Record wrote.
/// </summary>
public class JobTests
{
	[Fact]
	public void Splash_signs_in_replays_saved_unlocks_then_loads_Title ()
	{
		Play.Begin ("Curtain");
		// The unlock is saved after the scene is built but before any frame runs, so the splash
		// finds it when it replays saved unlocks to the service.
		PlayerPrefs.SetInt ("FourthLevelPerfect", 1);
		Play.Run ("wait 0.5");
		Assert.True (Play.Drawn ("Waiting for google play authentication"));
		// Social.progress keeps only the last value reported for an id, so 100 means the replayed
		// unlock was reported as complete.
		Assert.Equal (100, Social.progress ["LEVEL_4_PERFECT_ACHIEVEMENT_ID"]);
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstTime"));
		Play.Run ("wait 1");
		Assert.Equal ("Title", Application.loadedLevelName);
	}

	[Fact]
	public void Splash_after_a_refusal_offers_to_play_offline_or_to_sign_in_again ()
	{
		Play.Begin ("Curtain");
		// LocalUser.Authenticate fails once when refuseNextSignIn is set and clears the flag, so
		// only this sign-in is refused.
		Play.Run ("signin fail", "wait 1");
		Assert.True (Play.Drawn ("Do you want to play without google play services?"));
		Play.Run ("click No", "wait 1.5");
		Assert.Equal ("Title", Application.loadedLevelName);
		// Answering No tries to sign in again, and since the refusal flag was cleared, that
		// attempt succeeds and Authenticate gives the user a non-empty id.
		Assert.NotEmpty (Social.localUser.id);

		Play.Begin ("Curtain");
		Play.Run ("signin fail", "wait 1", "click Yes", "wait 1.1");
		Assert.Equal ("Title", Application.loadedLevelName);
		// Answering Yes plays without the service, so the id, which Authenticate fills in only on
		// success, is expected to stay empty.
		Assert.Empty (Social.localUser.id);
		Play.Run ("wait 0.6");
		Assert.False (Play.Drawn ("Achievements"));
	}

	[Fact]
	public void Title_start_walks_the_hero_in_and_opens_the_picker ()
	{
		Play.Begin ("Title");
		Play.Run ("click Start", "wait 0.6");
		Assert.True (Play.Drawn ("button: Start"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ShowInterstitial"));
		Play.Run ("click Start", "wait 4");
		Assert.True (Play.Drawn ("Completation: 0%"));
		Assert.True (Play.Drawn ("button: Level 1"));
		// The hero's walk-in ends at z = -6.23, compared to two decimal places.
		Assert.Equal (-6.23f, Play.At ("Hero").z, 2);
		// A negative clip speed runs the tower's take backwards at half speed.
		Assert.Equal (-0.5f, Play.Find ("TowerBase").animation ["Default Take"].speed);
	}

	[Fact]
	public void Picker_arrows_choose_a_level_and_a_mode_button_loads_it ()
	{
		Play.ToPicker ();
		PlayerPrefs.SetInt ("SecondLevelPerfectPercent", 40);
		// A tap at x 100 moves the picker one level forward. After the tap at x 1000 takes it back
		// to Level 1, the three taps at x 100 go 2, 3, 4, which fits the asserted Level 4.
		Play.Run ("tap 100 360", "wait 1.5");
		Assert.True (Play.Drawn ("button: Level 2"));
		// Replace turns the readable " / " into the line break of the drawn text, "Perfect
		// Mode\nCompleted: 40%".
		Assert.True (Play.Drawn ("Perfect Mode / Completed: 40%".Replace (" / ", "\n")));
		Play.Run ("tap 1000 360", "wait 1.5", "tap 100 360", "wait 1.5", "tap 100 360", "wait 1.5", "tap 100 360", "wait 1.5");
		Assert.True (Play.Drawn ("button: Level 4"));
		Play.Run ("click Perfect Mode", "wait 1.1");
		Assert.Equal ("Level4", Application.loadedLevelName);
		// Perfect Mode sets mode 2, the same value the achievements test sets by hand before it
		// loads Level3.
		Assert.Equal (2, GlobalLevelSettings.mode);
	}

	[Fact]
	public void Level_statistics_show_the_saved_time_jumps_and_attempts ()
	{
		Play.ToPicker ();
		PlayerPrefs.SetFloat ("FirstLevelTime", 3725.4f);
		PlayerPrefs.SetInt ("FirstLevelJumps", 7);
		PlayerPrefs.SetInt ("FirstLevelDeaths", 3);
		Play.Run ("click Level 1", "wait 0.5");
		// The 3725.4 saved seconds split as 3600 + 120 + 5.4, which prints as 1 hour, 02 minutes
		// and 05 seconds, with the fraction dropped.
		Assert.True (Play.Drawn ("First Level Statistics\n\nTime Spent:  1 :  02 : 05\n\nTotal Jumps: 7\n\nTotal Attempts: 3"));
		// A second click on Level 1 leaves the statistics and shows the mode buttons again.
		Play.Run ("click Level 1", "wait 0.5");
		Assert.True (Play.Drawn ("Normal Mode"));
	}

	[Fact]
	public void Quitting_a_level_opens_the_picker_on_that_level ()
	{
		Play.Begin ("Level4");
		Play.Run ("wait 0.2", "touch Hero Dangerous", "click Quit", "click Yes", "wait 1.5");
		Assert.Equal ("Title", Application.loadedLevelName);
		Assert.True (Play.Drawn ("button: Level 4"));
		Assert.True (Play.Drawn ("Normal Mode"));
		// A forward tap on Level 4 keeps Level 4 and draws no Level 5.
		Play.Run ("tap 100 360", "wait 1.5");
		Assert.True (Play.Drawn ("button: Level 4"));
		Assert.False (Play.Drawn ("Level 5"));
	}

	[Fact]
	public void Playing_a_level_runs_the_hero_round_the_tower_counting_jumps_and_time ()
	{
		Play.Begin ("Level1");
		Play.Run ("wait 1");
		// While a level runs, the game sets the time scale to 2.
		Assert.Equal (2, Time.timeScale);
		Assert.True (Play.At ("Hero").x > 5);
		Assert.True (GlobalLevelSettings.time > 0.9f);
		Play.Run ("press space", "wait 0.5");
		Assert.Equal (1, GlobalLevelSettings.jumps);
		Assert.True (Play.At ("Hero").y > 5);
		// The follow camera sits 3 units above the hero, compared to three decimal places.
		Assert.Equal (Play.At ("Hero").y + 3, Play.At ("camera1").y, 3);
		Assert.True (GlobalLevelSettings.percent > 4);
		Play.Run ("touch Hero Floor");
		Assert.True (Play.Script<Hero2Script> ("Hero").isLanded ());
	}

	[Fact]
	public void A_hazard_kills_and_Retry_goes_back_to_the_checkpoint ()
	{
		Play.Begin ("Level1");
		Play.Run ("wait 0.5", "touch Hero Check Point");
		Vector3 checkpoint = Play.At ("Hero");
		Play.Run ("wait 0.5", "touch Hero Dangerous", "show");
		Assert.True (Play.Script<Hero2Script> ("Hero").isDead ());
		Assert.Equal (1, GlobalLevelSettings.death);
		Assert.Equal (100, Social.progress ["DEATHS_ACHIEVEMENT_ID_1"]);
		Assert.Equal (1, PlayerPrefs.GetInt ("ShowAds"));
		Play.Run ("wait 0.2", "show");
		Assert.True (Play.Drawn ("button: Retry"));
		Play.Run ("click Retry");
		Assert.False (Play.Script<Hero2Script> ("Hero").isDead ());
		// Retry puts the hero back at the checkpoint's height, compared to one decimal place.
		Assert.Equal (checkpoint.y, Play.At ("Hero").y, 1);
		Assert.True (GlobalLevelSettings.running);
	}

	[Fact]
	public void A_checkpoint_pops_up_and_fades ()
	{
		Play.Begin ("Level1");
		Play.Run ("wait 0.2", "touch Hero Check Point", "wait 0.4");
		// GUI.Record prints GUI.color's alpha with two decimals, so the label is fully shown 0.4 s
		// after the checkpoint and fully faded a second later.
		Assert.True (Play.Drawn ("label: checkPointLabel [alpha 1.00]"));
		Play.Run ("wait 1");
		Assert.True (Play.Drawn ("label: checkPointLabel [alpha 0.00]"));
		Assert.Equal (2, GlobalLevelSettings.py, 1);
	}

	[Fact]
	public void Level_features_bounce_speed_up_darken_reverse_and_mirror ()
	{
		Play.Begin ("Level1");
		Play.Run ("wait 0.2", "touch Hero Jumper");
		Hero2Script hero = Play.Script<Hero2Script> ("Hero");
		Assert.Equal (16, hero.getGravity ());
		Assert.Equal (1, Play.Find ("Jumper").transform.Find ("Light").gameObject.GetComponent<ParticleEmitter> ().emitted);
		Assert.Equal (1, Play.Find ("Jumper").transform.Find ("BouncingParticle").gameObject.GetComponent<ParticleSystem> ().plays);
		Play.Run ("touch Hero Floor", "touch Hero Smelly");
		// Smelly raises the time scale from 2 to 2.1, compared to three decimal places, and its
		// collider is expected to be gone once it has fired.
		Assert.Equal (2.1f, Time.timeScale, 3);
		Assert.Null (Play.Find ("Smelly").GetComponent<Collider> ());
		Play.Run ("touch Hero StartDark", "wait 1.2");
		Assert.Equal (Play.Script<DarkZoneInfo> ("StartDark").darkColor, RenderSettings.ambientLight);
		Play.Run ("touch Hero EndDark", "wait 1.2");
		Assert.Equal (Play.Script<DarkZoneInfo> ("StartDark").lightColor, RenderSettings.ambientLight);
		Play.Run ("touch Hero Hourglass", "wait 1.2");
		// Play.Field reads a private field of the script by name.
		Assert.True (Play.Field<bool> (hero, "reversedTime"));
		Assert.Equal (0, Play.Script<Renderer> ("Hourglass").materials [0].color.a);
		Assert.Equal (1, Play.Script<Renderer> ("Hourglass2").materials [0].color.a);
		Play.Run ("touch Hero Mirror", "wait 0.6");
		// A projection whose [1,1] entry is -1 flips the picture vertically, which is how the
		// mirror shows.
		Assert.Equal (-1, Play.Script<Camera> ("camera1").projectionMatrix [1, 1]);
		Assert.Contains ("Mirror", AudioSource.clipsPlayed);
	}

	[Fact]
	public void Finish_shows_the_stats_and_saves_the_level ()
	{
		Play.Begin ("Level1");
		Play.Run ("wait 1", "press space", "touch Hero Finish", "wait 3");
		// No death gives "Attempts:  0", and the one jump gives "Jumps: 1". About one second of
		// play before Finish prints as "00 : 01", which fits the saved time above 0.9.
		Assert.True (Play.Drawn ("box: Level 1 Completed!\n\n-Normal Mode-\n\nTime:  00 : 01\n\nAttempts:  0\n\nJumps: 1"));
		Assert.True (Play.Script<Camera> ("camera2").enabled);
		// The finished hero is parked at x 0, y 52.
		Assert.Equal (0, Play.At ("Hero").x, 3);
		Assert.Equal (52, Play.At ("Hero").y, 3);
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstLevelNormal"));
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstLevelJumps"));
		Assert.True (PlayerPrefs.GetFloat ("FirstLevelTime", 0) > 0.9f);
		Assert.Equal (100, PlayerPrefs.GetInt ("FirstLevelNormalPercent"));
		Assert.Equal (100, Social.progress ["LEVEL_1_NORMAL_ACHIEVEMENT_ID"]);
		Play.Run ("click Restart", "wait 1.1");
		Assert.Equal ("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void Achievements_follow_a_signed_in_players_progress ()
	{
		Play.Begin ("Curtain");
		Play.Run ("wait 0.5");
		PlayerPrefs.SetInt ("ThirdLevelJumps", 100);
		GlobalLevelSettings.mode = 2;
		Engine.Load ("Level3");
		Play.Run ("wait 0.2", "press space", "touch Hero Finish", "wait 0.1");
		Assert.Equal (100, Social.progress ["LEVEL_3_PERFECT_ACHIEVEMENT_ID"]);
		Assert.Equal (100, Social.progress ["JUMPS_100_ACHIEVEMENT_ID"]);
		// The jump count has reached the 100-jump threshold but not 1000, so the larger
		// achievement is never reported and has no key.
		Assert.False (Social.progress.ContainsKey ("JUMPS_1000_ACHIEVEMENT_ID"));
		Assert.Equal (12, AchievementManager.getCompletationPercent ());
	}

	[Fact]
	public void Level_intro_fades_its_labels_then_walks_the_hero_and_shows_the_arrow ()
	{
		Play.Begin ("Intro");
		Play.Run ("wait 0.5");
		// The expected text stops after the first decimal of the two that GUI.Record writes, so
		// any alpha from 0.80 to 0.89 fits.
		Assert.True (Play.Drawn ("label: Level 1 [alpha 0.8"));
		Assert.True (Play.Drawn ("label: -Normal Mode- [alpha 0.8"));
		Play.Run ("wait 1.6");
		// Vector3.ToString rounds to one decimal, so comparing the strings lets the two positions
		// differ below that.
		Assert.Equal (Play.At ("HeroStartWalking").ToString (), Play.At ("Hero").ToString ());
		Assert.False (Play.Script<Arrow_Indicator> ("Arrow").enabled);
		Play.Run ("wait 4");
		Assert.Equal (19, Play.At ("Hero").z, 0);
		Assert.True (Play.Script<Arrow_Indicator> ("Arrow").enabled);
	}

	[Fact]
	public void Towers_are_built_from_their_pieces ()
	{
		Play.Begin ("Tower Scene4");
		Play.Run ("wait 0.1");
		Assert.Equal (25, Play.Count ("Tower prefab4(Clone)"));
		// Among the tower pieces, one is expected to stand exactly at height 960.
		Assert.Contains (Engine.objects, o => o.name == "Tower prefab4(Clone)" && o.transform.position.y == 960);
		int rising = Play.Count ("PathPrefab2(Clone)"), flat = Play.Count ("PathPrefab1(Clone)");
		// Only ranges are checked for the path pieces, not exact counts.
		Assert.InRange (rising, 50, 200);
		Assert.InRange (flat, 0, 98);
		Play.Begin ("Title");
		Play.Run ("wait 0.1");
		Assert.Equal (30, Play.Count ("PathPrefab5(Clone)"));
	}

	[Fact]
	public void Runner_runs_jumps_once_dies_on_a_hazard_and_keeps_the_record ()
	{
		Play.Begin ("2d runner tipo");
		Play.Run ("wait 1");
		Assert.Equal (500, Play.Count ("Cube(Clone)"));
		Assert.InRange (Play.Count ("Cube1(Clone)"), 501, 999);
		Assert.Equal (10, Play.At ("Hero").x, 0);
		Play.Run ("press space", "wait 0.1");
		float rise = Play.Find ("Hero").rigidbody2D.velocity.y;
		Assert.True (rise > 0);
		Play.Run ("press space", "wait 0.1");
		// A second Space while airborne leaves the upward speed unchanged, so the runner jumps
		// only once before it lands.
		Assert.Equal (rise, Play.Find ("Hero").rigidbody2D.velocity.y);
		Play.Run ("touch Hero Body");
		Assert.Equal (1, Play.Script<AudioSource> ("Body").plays);
		Play.Run ("touch Hero Dangerous", "wait 0.1");
		Assert.True (Play.Drawn ("Che fail"));
		// After the hazard ends the run, the record saved under "Score" is 12.
		Assert.Equal (12, PlayerPrefs.GetInt ("Score"));
		Play.Run ("press space", "click Tocca");
		Assert.Equal (2, Time.timeScale);
		// Space and the Tocca button restart the run with the time scale back at 2 and no vertical
		// speed.
		Assert.Equal (0, Play.Find ("Hero").rigidbody2D.velocity.y);
	}

	[Fact]
	public void Prototype_level_select_loads_only_the_first_level ()
	{
		Play.Begin ("Select");
		Play.Run ("wait 0.1", "click Livello 2", "wait 0.1");
		// Only Livello 1 loads a scene. Livello 2 leaves the select scene loaded.
		Assert.Equal ("Select", Application.loadedLevelName);
		Play.Run ("click Livello 1");
		Assert.Equal ("Tower Scene4", Application.loadedLevelName);
	}

	[Fact]
	public void Cameras_follow_move_and_mirror ()
	{
		Play.Begin ("Level1");
		Play.Run ("wait 1");
		SmoothLookAt look = Play.Script<SmoothLookAt> ("camera1");
		Vector3 toHero = (Play.At ("Hero") - Play.At ("camera1")).normalized;
		Vector3 forward = look.transform.rotation * Vector3.forward;
		// A dot product of two unit vectors above 0.9 means the camera's forward axis is within
		// about 25.8° of the direction to the hero.
		Assert.True (forward.x * toHero.x + forward.y * toHero.y + forward.z * toHero.z > 0.9f);
		look.mirroring = true;
		Play.Run ("wait 0.1");
		Assert.Equal (-1, look.camera.projectionMatrix [1, 1]);
		look.StartCoroutine (look.moveTo (new Vector3 (4, 5, 4)));
		Play.Run ("wait 3");
		// After three seconds the moveTo coroutine has brought the camera to x 4, compared to
		// whole units.
		Assert.Equal (4, Play.At ("camera1").x, 0);

		Play.Begin ("Tower Scene4");
		Play.Run ("wait 0.1", "send Camera move 2", "wait 2.9");
		// "send Camera move 2" raises the camera by an amount checked only within 3.6 to 4.3, and
		// by 2.9 s its moving flag is expected to be false again.
		Assert.InRange (Play.At ("Camera").y - 2, 3.6f, 4.3f);
		Assert.False (Play.Field<bool> (Play.Script<WatchingCamera> ("Camera"), "moving"));
	}

	[Fact]
	public void Object_behaviours_turn_push_lock_animate_vanish_and_enable ()
	{
		Play.Begin ("Tower Scene4");
		Play.Run ("hold left 1", "hold up 1", "press space", "wait 0.2");
		// Quaternion.eulerAngles wraps angles into 0 to 360 by adding 360 to a negative one, so a
		// 10° turn to the left reads as 350.
		Assert.Equal (350, Play.Find ("Axis").transform.rotation.eulerAngles.y, 0);
		Assert.Equal (10, Play.Script<Rigidbody> ("PlayerBall").velocity.z, 0);
		Assert.True (Play.At ("Hero").y > 1);
		Assert.Equal (WrapMode.PingPong, Play.Find ("Door").animation.wrapMode);
		Assert.Equal ("Swing", Play.Find ("Sign").animation.playing);

		Play.Begin ("Level2");
		Play.Run ("wait 0.1");
		Assert.False (Play.Script<Fader> ("Fader").isCleared);
		// A tenth of a second into Level2, the fader is still partly opaque, with alpha between
		// 0.5 and 0.99, and it counts as cleared only by the end of the test.
		Assert.InRange (Play.Script<GUITexture> ("Fader").color.a, 0.5f, 0.99f);
		Play.Run ("wait 0.9", "send Crate playDisappearAnimation 2", "send Platform playDisappearAnimation 2", "wait 1");
		// After the two-second disappear animations, Play.Find returns null for the crate and the
		// platform.
		Assert.Null (Play.Find ("Crate"));
		Assert.Null (Play.Find ("Platform"));
		Play.Run ("wait 1.5", "send Scenery isInvisible", "touch Hero Switch");
		// The switch brings the platform back, and the scenery that was sent isInvisible is gone
		// while the secret is present.
		Assert.NotNull (Play.Find ("Platform"));
		Assert.Null (Play.Find ("Scenery"));
		Assert.NotNull (Play.Find ("Secret"));
		Assert.Equal (3.7f, Play.At ("Pillar").x);
		Assert.True (Play.At ("Pillar").y > 3);
		Assert.Equal (WrapMode.Loop, Play.Find ("Gear").animation ["Spin"].wrapMode);
		Assert.True (Play.Find ("Windmill").transform.rotation.eulerAngles.y > 100);
		Assert.True (Play.Script<Fader> ("Fader").isCleared);
	}
}
