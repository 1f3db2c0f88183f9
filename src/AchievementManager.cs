/*
 * Static helpers send achievement progress to Unity's Social API and work out totals from
 * PlayerPrefs. Level, jump and death achievements are looked up by a 1-based index into the static
 * ID tables. Unlock methods report 100 percent, increment methods report a fraction of a fixed
 * goal, and resetAllAchievements reports 0. achievementFirstUpdate reads the saved level flags and
 * the summed jump and death counts, then unlocks whatever they already qualify for. Every report
 * passes succesful as its callback, and that callback only prints the outcome.
 */
using UnityEngine;

[System.Serializable]
public class AchievementManager : MonoBehaviour
{
	/// <summary>
	/// Rows are levels 1 to 4 and columns are modes: index 0 is mode 1 (normal) and index 1 is mode
	/// 2 (perfect). unlockLevelAchievement subtracts 1 from both arguments.
	/// </summary>
	static private readonly string[][] levelAchievementId = new string[][] {
		new string[] { "LEVEL_1_NORMAL_ACHIEVEMENT_ID", "LEVEL_1_PERFECT_ACHIEVEMENT_ID" }, // LEVEL 1
		new string[] { "LEVEL_2_NORMAL_ACHIEVEMENT_ID", "LEVEL_2_PERFECT_ACHIEVEMENT_ID" }, // LEVEL 2
		new string[] { "LEVEL_3_NORMAL_ACHIEVEMENT_ID", "LEVEL_3_PERFECT_ACHIEVEMENT_ID" }, // LEVEL 3
		new string[] { "LEVEL_4_NORMAL_ACHIEVEMENT_ID", "LEVEL_4_PERFECT_ACHIEVEMENT_ID" }, // LEVEL 4
	};
	
	static private readonly string[] jumpsAchievementId = new string[] {
		"JUMPS_100_ACHIEVEMENT_ID", // JUMPS 100
		"JUMPS_1000_ACHIEVEMENT_ID", // JUMPS 1000
		"JUMPS_5000_ACHIEVEMENT_ID", // JUMPS 5000
	};

	/// <summary>
	/// Parallel to jumpsAchievementId: entry i is the jump count that completes achievement i.
	/// </summary>
	static private readonly int[] jumpsAchievementGoals = new int[] { 100, 1000, 5000 };

	/// <summary>
	/// Only the first entry gets incremental progress and a reset. The second is reached only
	/// through unlockDeathAchievement(2).
	/// </summary>
	static private readonly string[] deathsAchievementId = new string[] {
		"DEATHS_ACHIEVEMENT_ID_1",
		"DEATHS_ACHIEVEMENT_ID_2",
	};

	static public void unlockLevelAchievement(int level, int mode)
	{
		// In the editor nothing is reported; the call is only printed.
		if (Application.isEditor)
		{
			print("Sblocca achievement livello: " + level + " " + mode);
		}
		else
		{
			print(level + " " + " " + mode);
			// The bounds match the table: level 1 to 4 and mode 1 to 2. Anything else prints a
			// message and reports nothing.
			if (level > 0 && level < 5 && mode > 0 && mode < 3)
			{
				Social.ReportProgress (levelAchievementId[level - 1][mode - 1], 100.0f, succesful);
			}
			else
			{
				print("Argomenti errati");
			}
		}
	}


	static public void incrementJumpsAchievement(float number)
	{
		for (int i = 0; i < jumpsAchievementId.Length; ++i)
		{
			// Goals already passed are skipped and every goal not yet passed gets a report. For
			// example, 500 jumps skips 100, reports 50 to the 1000 goal and reports 10 to the 5000
			// goal.
			if (number <= jumpsAchievementGoals[i])
			{
				Social.ReportProgress (jumpsAchievementId [i], number / jumpsAchievementGoals [i] * 100, succesful);
			}
		}
	}
	static public void unlockJumpsAchievement(int achi)
	{
		if (Application.isEditor)
		{
			print("Sblocca achievement salti: " + achi);
		}
		else
		{
			if (achi > 0 && achi < 4)
			{
				Social.ReportProgress (jumpsAchievementId [achi - 1], 100.0f, succesful);
			}
			else
			{
				print("Argomenti errati");
			}
		}
	}

	static public void unlockDeathAchievement(int achi)
	{
		if (Application.isEditor)
		{
			print("Sblocca achievement morti: " + achi);
		}
		else
		{
			if (achi > 0 && achi < 3)
			{
				Social.ReportProgress (deathsAchievementId [achi - 1], 100.0f, succesful);
			}
			else
			{
				print("Argomenti errati");
			}
		}
	}
	
	static public void incrementDeathAchievement(float number)
	{
		// Counts above 1000 report nothing. For example, 250 reports 25 percent.
		if (number <= 1000)
		{
			Social.ReportProgress (deathsAchievementId[0], number / 1000 * 100, succesful);
		}
	}
	
	static public void resetAllAchievements()
	{

		for (int i = 0; i < levelAchievementId.Length; ++i)
		{
			for (int j = 0; j < levelAchievementId[i].Length; ++j)
			{
				Social.ReportProgress (levelAchievementId[i][j], 0f, succesful);
			}
		}

		for (int i = 0; i < jumpsAchievementId.Length; ++i)
		{
			Social.ReportProgress (jumpsAchievementId[i], 0f, succesful);
		}
		// Only the first death ID is reset here.
		Social.ReportProgress (deathsAchievementId[0], 0f, succesful);
	}

	static public void succesful(bool success)
	{
		if (success)
			print("Operazione eseguita correttamente");
		else
			print("Operazione non riuscita");
	}

	static public int getCompletationPercent()
	{
		float counter = 0;
		counter += PlayerPrefs.GetInt("FirstLevelNormalPercent", 0);
		counter += PlayerPrefs.GetInt("FirstLevelPerfectPercent", 0);
		counter += PlayerPrefs.GetInt("SecondLevelNormalPercent", 0);
		counter += PlayerPrefs.GetInt("SecondLevelPerfectPercent", 0);
		counter += PlayerPrefs.GetInt("ThirdLevelNormalPercent", 0);
		counter += PlayerPrefs.GetInt("ThirdLevelPerfectPercent", 0);
		counter += PlayerPrefs.GetInt("FourthLevelNormalPercent", 0);
		counter += PlayerPrefs.GetInt("FourthLevelPerfectPercent", 0);
		// 800 is the sum when all eight stored percentages are 100. A total of 200 gives 0.25,
		// then 25 after scaling, and the cast truncates any fraction. Dividing first is fine
		// because counter is a float.
		counter /= 800;
		counter *= 100;
		return (int)counter;
	}	
	
	static public int getTotalJumps()
	{
		return PlayerPrefs.GetInt("FirstLevelJumps", 0) + PlayerPrefs.GetInt("SecondLevelJumps", 0) + PlayerPrefs.GetInt("ThirdLevelJumps", 0) + PlayerPrefs.GetInt("FourthLevelJumps", 0); 
	}

	static public int getTotalDeaths()
	{
		return PlayerPrefs.GetInt("FirstLevelDeaths", 0) + PlayerPrefs.GetInt("SecondLevelDeaths", 0) + PlayerPrefs.GetInt("ThirdLevelDeaths", 0) + PlayerPrefs.GetInt("FourthLevelDeaths", 0); 
	}

	/// <summary>
	/// Every saved flag equal to 1 is re-reported at 100 percent on each call, and CurtainCall
	/// calls this after a successful sign-in.
	/// </summary>
	static public void achievementFirstUpdate()
	{
		if (PlayerPrefs.GetInt("FirstLevelNormal", 0) == 1)
			unlockLevelAchievement(1, 1);
		if (PlayerPrefs.GetInt("FirstLevelPerfect", 0) == 1)
			unlockLevelAchievement(1, 2);
		if (PlayerPrefs.GetInt("SecondLevelNormal", 0) == 1)
			unlockLevelAchievement(2, 1);
		if (PlayerPrefs.GetInt("SecondLevelPerfect", 0) == 1)
			unlockLevelAchievement(2, 2);
		if (PlayerPrefs.GetInt("ThirdLevelNormal", 0) == 1)
			unlockLevelAchievement(3, 1);
		if (PlayerPrefs.GetInt("ThirdLevelPerfect", 0) == 1)
			unlockLevelAchievement(3, 2);
		if (PlayerPrefs.GetInt("FourthLevelNormal", 0) == 1)
			unlockLevelAchievement(4, 1);
		if (PlayerPrefs.GetInt("FourthLevelPerfect", 0) == 1)
			unlockLevelAchievement(4, 2);
		
		updateJumpsAchievement();
		updateDeathAchievement();
	}
	
	static public void updateJumpsAchievement()
	{
		int totalJumps = getTotalJumps();
		// These are separate ifs, not else-if, so 5000 jumps unlocks all three.
		if (totalJumps >= 100)
			unlockJumpsAchievement(1);
		if (totalJumps >= 1000)
			unlockJumpsAchievement(2);
		if (totalJumps >= 5000)
			unlockJumpsAchievement(3);
	}
	
	static public void updateDeathAchievement()
	{
		int totalDeaths = getTotalDeaths();
		// One death unlocks the first achievement and 1000 deaths unlock the second.
		if (totalDeaths >= 1)
			unlockDeathAchievement(1);
		if (totalDeaths >= 1000)
			unlockDeathAchievement(2);
	}
}
