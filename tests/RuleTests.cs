// The rules and branches the jobs rest on, related cases grouped.
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Looks the hero up again on each use, so after a second Play.Begin within one test the checks
	/// read the new scene's hero and not the one from the earlier start.
	/// </summary>
	static Hero2Script Hero { get { return Play.Script<Hero2Script> ("Hero"); } }

	[Fact]
	public void A_runs_totals_are_added_to_the_saved_ones_once ()
	{
		Play.Begin ("Level1");
		// Five saved jumps plus the one space press make the 6 expected below, so a death adds
		// this run's totals onto what was already saved.
		PlayerPrefs.SetInt ("FirstLevelJumps", 5);
		Play.Run ("wait 0.5", "press space", "touch Hero Dangerous", "wait 0.5");
		Assert.Equal (6, PlayerPrefs.GetInt ("FirstLevelJumps"));
		Assert.Equal (1, PlayerPrefs.GetInt ("FirstLevelDeaths"));
		float time = PlayerPrefs.GetFloat ("FirstLevelTime", 0);
		Assert.InRange (time, 0.45f, 0.55f);
		// A second of waiting after the death must leave jumps and time as they were: the totals
		// are added once per run, not on every frame.
		Play.Run ("wait 1");
		Assert.Equal (6, PlayerPrefs.GetInt ("FirstLevelJumps"));
		Assert.Equal (time, PlayerPrefs.GetFloat ("FirstLevelTime", 0));
		// The retried run has no jump, so jumps stay at 6 while deaths go to 2 and about half a
		// second more is added to the saved time.
		Play.Run ("click Retry", "wait 0.5", "touch Hero Dangerous", "wait 0.1");
		Assert.Equal (6, PlayerPrefs.GetInt ("FirstLevelJumps"));
		Assert.Equal (2, PlayerPrefs.GetInt ("FirstLevelDeaths"));
		Assert.InRange (PlayerPrefs.GetFloat ("FirstLevelTime", 0), time + 0.45f, time + 0.6f);
	}

	[Fact]
	public void Achievements_are_looked_up_from_1_refuse_other_arguments_and_report_progress ()
	{
		Play.Begin ("Curtain");
		Play.Run ("wait 0.5");
		Social.progress.Clear ();
		// Of these eight calls, three leave a key: one of the two level 1 calls, jumps index 3 and
		// deaths index 2. Levels 0 and 5, jumps index 4 and deaths index 0 add nothing.
		AchievementManager.unlockLevelAchievement (1, 2);
		AchievementManager.unlockLevelAchievement (0, 1);
		AchievementManager.unlockLevelAchievement (5, 1);
		AchievementManager.unlockLevelAchievement (1, 3);
		AchievementManager.unlockJumpsAchievement (3);
		AchievementManager.unlockJumpsAchievement (4);
		AchievementManager.unlockDeathAchievement (2);
		AchievementManager.unlockDeathAchievement (0);
		Assert.Equal (new[] { "DEATHS_ACHIEVEMENT_ID_2", "JUMPS_5000_ACHIEVEMENT_ID", "LEVEL_1_PERFECT_ACHIEVEMENT_ID" }, Social.progress.Keys);

		// Progress is a percentage of each goal: 250 of 1000 jumps or deaths reports 25, and 250
		// of 5000 reports 5. The 100-jump achievement gets no progress report.
		AchievementManager.incrementJumpsAchievement (250);
		AchievementManager.incrementDeathAchievement (250);
		Assert.Equal (25, Social.progress ["JUMPS_1000_ACHIEVEMENT_ID"]);
		Assert.Equal (5, Social.progress ["JUMPS_5000_ACHIEVEMENT_ID"]);
		Assert.False (Social.progress.ContainsKey ("JUMPS_100_ACHIEVEMENT_ID"));
		Assert.Equal (25, Social.progress ["DEATHS_ACHIEVEMENT_ID_1"]);

		// After the reset, level, jump and first death achievements are reported at 0.
		AchievementManager.resetAllAchievements ();
		Assert.Equal (0, Social.progress ["LEVEL_4_PERFECT_ACHIEVEMENT_ID"]);
		Assert.Equal (0, Social.progress ["JUMPS_100_ACHIEVEMENT_ID"]);
		Assert.Equal (0, Social.progress ["DEATHS_ACHIEVEMENT_ID_1"]);
		Assert.Equal (100, Social.progress ["DEATHS_ACHIEVEMENT_ID_2"]);

		foreach (string key in new[] { "FirstLevelNormalPercent", "SecondLevelPerfectPercent", "ThirdLevelNormalPercent", "FourthLevelPerfectPercent" })
			PlayerPrefs.SetInt (key, 100);
		// Four saved percents at 100 and one at 50 make 450, and 450 over the eight Normal and
		// Perfect percents of four levels is 56.25, which comes back as 56.
		PlayerPrefs.SetInt ("FourthLevelNormalPercent", 50);
		Assert.Equal (56, AchievementManager.getCompletationPercent ());
	}

	[Fact]
	public void The_percent_only_rises_with_height_and_stays_within_100 ()
	{
		Play.Begin ("Level1");
		Play.Run ("wait 0.1");
		Assert.Equal (0, GlobalLevelSettings.percent);
		Transform hero = Play.Find ("Hero").transform;
		hero.position = new Vector3 (0, 27, 19);
		Play.Run ("wait 0.02");
		Assert.Equal (50, GlobalLevelSettings.percent);
		// Dropping from height 27 back to 10 keeps 50, because the percent only rises. Height 300
		// shows that it stops at 100.
		hero.position = new Vector3 (0, 10, 19);
		Play.Run ("wait 0.02");
		Assert.Equal (50, GlobalLevelSettings.percent);
		hero.position = new Vector3 (0, 300, 19);
		Play.Run ("wait 0.02");
		Assert.Equal (100, GlobalLevelSettings.percent);
	}

	[Fact]
	public void The_hint_shows_after_three_deaths_in_a_row_on_one_hazard_in_Normal_mode ()
	{
		Play.Begin ("Level1");
		// A second hazard carries the Dangerous tag under another name, so a death on it breaks
		// the run of deaths on Dangerous.
		GameObject spikes = new GameObject ("Spikes") { tag = "Dangerous" };
		spikes.AddComponent<Collider> ().isTrigger = true;
		// After D, D, S, D, D, the count of deaths in a row on Dangerous is two, so the hint is
		// still hidden. The next death on Dangerous is the third in a row and shows it.
		foreach (string hazard in new[] { "Dangerous", "Dangerous", "Spikes", "Dangerous", "Dangerous" }) {
			Play.Run ("wait 0.1", "touch Hero " + hazard, "wait 0.1");
			Assert.False (Play.Drawn ("Tap to the right time"));
			Play.Run ("click Retry");
		}
		Play.Run ("touch Hero Dangerous", "wait 0.1");
		Assert.True (Play.Drawn ("Tap to the right time"));

		// In mode 2 the same four deaths on one hazard show only the Retry button.
		Play.Begin ("Level1", 2);
		for (int death = 0; death < 3; death++)
			Play.Run ("wait 0.1", "touch Hero Dangerous", "wait 0.1", "click Retry");
		Play.Run ("touch Hero Dangerous", "wait 0.1");
		Assert.True (Play.Drawn ("button: Retry"));
		Assert.False (Play.Drawn ("Tap to the right time"));
	}

	[Fact]
	public void A_checkpoint_is_saved_once_and_only_in_Normal_mode ()
	{
		Play.Begin ("Level1");
		Play.Run ("wait 0.3", "touch Hero Check Point");
		float saved = GlobalLevelSettings.px;
		Assert.NotEqual (0, saved);
		// A second touch after 1.5 seconds must not move the saved checkpoint, and by then the
		// checkpoint label has faded to alpha 0.
		Play.Run ("wait 1.5", "touch Hero Check Point", "wait 0.3");
		Assert.Equal (saved, GlobalLevelSettings.px);
		Assert.True (Play.Drawn ("label: checkPointLabel [alpha 0.00]"));

		Play.Begin ("Level1", 2);
		Play.Run ("wait 0.3", "touch Hero Check Point", "wait 0.3");
		Assert.Equal (0, GlobalLevelSettings.px);
		Assert.True (Play.Drawn ("label: checkPointLabel [alpha 0.00]"));
	}

	[Fact]
	public void Hourglasses_reverse_time_only_in_their_order_and_reset_on_death ()
	{
		Play.Begin ("Level1");
		// Touching the second hourglass first does nothing.
		Play.Run ("wait 0.2", "touch Hero Hourglass2");
		Assert.False (Play.Field<bool> (Hero, "reversedTime"));
		// Touching the first hourglass again after it has reversed time does not undo the
		// reversal. Only the second hourglass restores time, and its trigger then turns off.
		Play.Run ("touch Hero Hourglass", "wait 1.2", "touch Hero Hourglass");
		Assert.True (Play.Field<bool> (Hero, "reversedTime"));
		Play.Run ("touch Hero Hourglass2", "wait 1.2");
		Assert.False (Play.Field<bool> (Hero, "reversedTime"));
		Assert.False (Play.Script<HourglassInfo> ("Hourglass2").isTriggerEnabled ());
		// A death rearms the first hourglass and makes it fully opaque again.
		Play.Run ("touch Hero Dangerous", "wait 1.2");
		Assert.True (Play.Script<HourglassInfo> ("Hourglass").isTriggerEnabled ());
		Assert.Equal (1, Play.Script<Renderer> ("Hourglass").materials [0].color.a);
	}

	[Fact]
	public void A_mid_air_jump_is_given_inside_the_trigger_and_taken_back_on_leaving ()
	{
		Play.Begin ("Level1");
		// A mid-air jump is lent while the hero is inside the trigger and taken back on leaving.
		// If the hero spends it inside, leaving takes one more and leaves -1.
		Play.Run ("wait 0.2", "press space", "touch Hero MidJumper");
		Assert.Equal (1, Play.Field<int> (Hero, "jumping"));
		Play.Run ("leave Hero MidJumper");
		Assert.Equal (0, Play.Field<int> (Hero, "jumping"));
		Play.Run ("touch Hero MidJumper", "press space", "leave Hero MidJumper");
		Assert.Equal (-1, Play.Field<int> (Hero, "jumping"));
		Assert.Equal (1, Play.Find ("MidJumper").transform.Find ("Light").gameObject.GetComponent<ParticleEmitter> ().emitted);
		Assert.Equal (2, GlobalLevelSettings.jumps);
	}

	[Fact]
	public void The_hero_dies_below_the_level_and_a_god_ignores_hazards ()
	{
		Play.Begin ("Level1", 3);
		Play.Run ("wait 0.1");
		// Mode 3 runs the game at triple speed.
		Assert.Equal (3, Time.timeScale);
		// Height -11 is below the level, which counts as a death, and the hero is put back at
		// depth 19.
		Play.Find ("Hero").transform.position = new Vector3 (0, -11, 0);
		Play.Run ("wait 0.1");
		Assert.True (Hero.isDead ());
		Assert.Equal (19, Play.At ("Hero").z, 3);

		Play.Begin ("Level1");
		Play.Run ("wait 0.1");
		Hero.playGod = true;
		Play.Run ("touch Hero Dangerous");
		Assert.False (Hero.isDead ());
	}

	[Fact]
	public void A_death_fades_the_light_back_to_the_levels_own_and_rearms_the_dark_zone ()
	{
		Play.Begin ("Level1");
		Color light = RenderSettings.ambientLight;
		Play.Run ("wait 0.2", "touch Hero StartDark", "wait 1.2");
		Assert.False (Play.Script<DarkZoneInfo> ("StartDark").isEnabled ());
		Play.Run ("touch Hero Dangerous", "wait 1.2");
		Assert.Equal (light, RenderSettings.ambientLight);
		Assert.True (Play.Script<DarkZoneInfo> ("StartDark").isEnabled ());
	}

	[Fact]
	public void Statistics_pad_minutes_and_seconds_and_leave_out_zero_hours ()
	{
		Play.ToPicker ();
		// 754 seconds is 12 minutes 34 seconds. The zero hours are left out of the text.
		PlayerPrefs.SetFloat ("FirstLevelTime", 754);
		Play.Run ("click Level 1", "wait 0.5");
		Assert.True (Play.Drawn ("Time Spent:  12 : 34\n"));
	}
}
