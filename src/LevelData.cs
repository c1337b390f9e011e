using UnityEngine;

/// <summary>
/// Level settings: leaderboard, star thresholds and time scales for the harder modes.
/// </summary>
public class LevelData : SingletonBehaviour<LevelData>
{
	public LeaderboardID.ID LeaderboardID;

	public LevelDef CurrentLevelDef;

	// If score is below this value, zero stars
	public int StarLimit1;

	//If score is below this, 1 star
	public int StarLimit2;

	//if score is at or above this, 3 stars
	public int StarLimit3;

	//scale value for hard mode
	public float TimeScaleHard;

	//scale value for very hard mode
	public float TimeScaleVeryHard;

	//scale value for insane mode
	public float TimeScaleInsane;

	public void SaveNormalModeStars()
	{
		int endScore = SingletonBehaviour<GameManager>.Instance.Score;

		SaveData.SavedLevelData levelData = SaveData.GetPreviouslyLoadedLevelData();

		// Only a score at least equal to the saved best is written, so stars never drop.
		if (endScore < levelData.StarsScore)
		{
			//New score was less than previous score
			return;
		}

		int starsEarned = 0;

		// Thresholds must ascend; with limits 10, 20, 30, a score of 25 gives 2 stars and 5 gives
		// 0.
		if (endScore >= StarLimit3)
		{
			//3 stars
			starsEarned = 3;
		}
		else if (endScore >= StarLimit2)
		{
			//2 starts
			starsEarned = 2;
		}
		else if (endScore >= StarLimit1)
		{
			//1 star
			starsEarned = 1;
		}

		SaveData.SaveStarsLevelData(endScore, starsEarned);
	}

	/// <summary>
	/// Marks the lowest uncompleted difficulty: Hard, then Very Hard, then Insane; nothing once all
	/// are done.
	/// </summary>
	public void SaveHardModeCompleted()
	{
		SaveData.SavedLevelData levelData = SaveData.GetPreviouslyLoadedLevelData();
		if (levelData.HardCompleted == false)
		{
			SaveData.SaveHardLevelData(SaveData.SavedLevelData.Mode.Hard);
		}
		else if (levelData.VeryHardCompleted == false)
		{
			SaveData.SaveHardLevelData(SaveData.SavedLevelData.Mode.VeryHard);
		}
		else if (levelData.InsaneCompleted == false)
		{
			SaveData.SaveHardLevelData(SaveData.SavedLevelData.Mode.Insane);
		}
	}
}
