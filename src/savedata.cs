using UnityEngine;
using System.Collections.Generic;

public static class SaveData
{
    public class SavedLevelData
    {
        public bool Locked;
        public string Name;
        public string Scene;
        public string LevelMode;
		public int InfiniteScore;
		public int StarsScore;
		public int StarsCount;
		public bool HardCompleted;
		public bool VeryHardCompleted;
		public bool InsaneCompleted;

        public enum Mode
		{
			Infinite,
			Stars,
			Hard,
			VeryHard,
			Insane
		}
    }

    public class ResourceData
    {
        public int TrophyCount;
        public int StarCount;
        public int SkullCount;
    }

    public static int[] XPLevels = { 30, 50, 100, 150, 200, 300, 400, 500, 600, 700, 800, 800, 800, 800, 800, 800, 800, 800, 800, 800 };

    public static string[] LevelNames = { "Atarashi", "Aruku", "Senshi", "Painappuru", "Subarashi", "Tokubetsu", "Birunomuru", "Bakudan", "Hakike", "Nagemasu", "Sairento", "Asashin", "Omutsu", "Pamutsuri", "Ganbarimasu", "Shibo-sha", "Basurobu", "Chakkunorisu", "Watashiwa", "Kawaii" };

    private static string m_previouslyLoadedSceneNameID = "PreviouslyLoadedSceneName";
    private static string m_previouslyLoadedSceneID = "PreviouslyLoadedScene";
    private static string m_currentLevelModeID = "CurrentLevelMode";
    private static string m_levelUnlockedID = "Locked";
    private static string m_infiniteID = "Endless";
    private static string m_scoreID = "Score";
    private static string m_starCountID = "StarCount";
    private static string m_hardModeCompletedID = "HardModeCompleted";
    private static string m_veryHardModeCompletedID = "VeryHardModeCompleted";
    private static string m_insaneModeCompletedID = "InsaneModeCompleted";


    public static void SetAudioMuted(bool muted)
    {
        PlayerPrefsX.SetBool("AudioMuted", muted);
    }

    public static bool IsAudioMuted()
    {
        return PlayerPrefsX.GetBool("AudioMuted");
    }

    public static void SaveXP( int xp )
    {
        PlayerPrefs.SetInt( "PlayerXP", xp );
    }

    public static int GetXP()
    {
        return PlayerPrefs.GetInt( "PlayerXP" );
    }

    public static void SaveXPLevel( int level )
    {
        if ( level == XPLevels.Length-1 )
        {
            GameCenterManager.ReportProgress(AchievementId.Kawaii, 100);
        }

        PlayerPrefs.SetInt( "PlayerLevel", level );
    }

    public static int GetXPLevel()
    {
        return PlayerPrefs.GetInt( "PlayerLevel", 0 );
    }

    public static string GetRank()
    {
        return LevelNames[GetXPLevel() ];
    }

    public static void SetNoAds()
    {
        PlayerPrefsX.SetBool("NoAdsEnabled", true);
    }

    public static bool GetNoAds()
    {
        return PlayerPrefsX.GetBool("NoAdsEnabled", false);
    }

    public static void SavePlayCount()
    {
        int count = PlayerPrefs.GetInt("PlayCount", 0 ) +1;

        PlayerPrefs.SetInt("PlayCount", count );
        GameCenterManager.ReportProgress(AchievementId.Playah, count);
    }

    public static void SaveEnemyKilledCount()
    {
        int count = PlayerPrefs.GetInt("EnemiesKilled", 0) + 1;

        PlayerPrefs.SetInt("EnemiesKilled", count);
        GameCenterManager.ReportProgress(AchievementId.Fighter, count);
    }

    public static void SaveJumpCount()
    {
        int count = PlayerPrefs.GetInt("JumpCount", 0) + 1;

        PlayerPrefs.SetInt("JumpCount", count);
        GameCenterManager.ReportProgress(AchievementId.Jumper, count / 5);
    }

    public static void SaveBuildingsBrokenCount()
    {
        int count = PlayerPrefs.GetInt("BuildingsBroken", 0) + 1;

        PlayerPrefs.SetInt("BuildingsBroken", count);
        GameCenterManager.ReportProgress(AchievementId.Breaker, count);
    }

	public static void SetPlayedTutorial()
	{
		SavePreviousLevelData( I2.Loc.ScriptLocalization.LevelSelection.Infinite + ": " + I2.Loc.ScriptLocalization.LevelSelection.LevelNameTheEscape, "Level001Endless", SaveData.SavedLevelData.Mode.Infinite );
        PlayerPrefsX.SetBool("TutorialPlayed", true );
	}
	
	public static bool HasPlayedTutorial()
	{
        return PlayerPrefsX.GetBool("TutorialPlayed", false );
	}

    public static void SavePreviousLevelDataName(string name)
    {
        PlayerPrefs.SetString(m_previouslyLoadedSceneNameID, name );
    }

    public static void SavePreviousLevelData(string name, string scene, SavedLevelData.Mode mode)
    {
        PlayerPrefs.SetString(m_previouslyLoadedSceneNameID, name);
        PlayerPrefs.SetString(m_previouslyLoadedSceneID, scene);
        PlayerPrefs.SetString(m_currentLevelModeID, mode.ToString());
    }

    public static void SaveInfiniteLevelData( int score, LeaderboardID.ID id)
    {
        string scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID);
        if ( score > PlayerPrefs.GetInt(scene))
        {
            PlayerPrefs.SetInt(scene, score);
        }

        GameCenterManager.ReportHighscore(score, id);
    }

    public static void SaveStarsLevelData(int score, int stars)
	{
        string scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID);
        PlayerPrefs.SetInt( scene + m_scoreID, score );
        PlayerPrefs.SetInt( scene + m_starCountID, stars );
	}

	public static void SaveHardLevelData( SavedLevelData.Mode mode )
	{
		string levelToSaveData = PlayerPrefs.GetString( m_previouslyLoadedSceneID );

		if ( mode == SavedLevelData.Mode.Hard )
		{
            PlayerPrefsX.SetBool(levelToSaveData + m_hardModeCompletedID, true );
            GameCenterManager.ReportProgress(AchievementId.Hard, 100);
		}
		else if ( mode == SavedLevelData.Mode.VeryHard )
		{
            PlayerPrefsX.SetBool(levelToSaveData + m_veryHardModeCompletedID, true );
            GameCenterManager.ReportProgress(AchievementId.VeryHard, 100);
        }
		else if ( mode == SavedLevelData.Mode.Insane )
		{
            PlayerPrefsX.SetBool(levelToSaveData + m_insaneModeCompletedID, true);
            GameCenterManager.ReportProgress(AchievementId.Insane, 100);
        }
	}

    public static void UnlockLevel( string scene )
	{
        PlayerPrefsX.SetBool( scene + m_levelUnlockedID, true );
	}
	
	public static bool IsLevelUnlockedViaVideo(string scene)
	{
        return PlayerPrefsX.GetBool( scene + m_levelUnlockedID );
	}

    public static SavedLevelData GetLevelData( string scene )
	{
		SavedLevelData data = new SavedLevelData();

        data.Name = PlayerPrefs.GetString(m_previouslyLoadedSceneNameID, string.Empty);
        data.Scene = scene;
        data.InfiniteScore = PlayerPrefs.GetInt( scene + m_infiniteID);
        data.StarsScore = PlayerPrefs.GetInt( scene + m_scoreID);
        data.StarsCount = PlayerPrefs.GetInt( scene + m_starCountID);
        data.HardCompleted = PlayerPrefsX.GetBool( scene + m_hardModeCompletedID);
        data.VeryHardCompleted = PlayerPrefsX.GetBool( scene + m_veryHardModeCompletedID);
        data.InsaneCompleted = PlayerPrefsX.GetBool( scene + m_insaneModeCompletedID);

		return data;
	}
	
	public static SavedLevelData GetPreviouslyLoadedLevelData()
	{
		SavedLevelData data = new SavedLevelData();

        data.Name = PlayerPrefs.GetString(m_previouslyLoadedSceneNameID, string.Empty);
        data.LevelMode = PlayerPrefs.GetString(m_currentLevelModeID);

        if (data.LevelMode == SavedLevelData.Mode.Infinite.ToString())
        {
            data.Scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID, "Level001Endless");
        }
        else
        {
            data.Scene = PlayerPrefs.GetString(m_previouslyLoadedSceneID, "Level001");
        }

        data.InfiniteScore = PlayerPrefs.GetInt(data.Scene);
        data.StarsScore = PlayerPrefs.GetInt(data.Scene + m_scoreID);
        data.StarsCount = PlayerPrefs.GetInt(data.Scene + m_starCountID);
        data.HardCompleted = PlayerPrefsX.GetBool(data.Scene + m_hardModeCompletedID);
        data.VeryHardCompleted = PlayerPrefsX.GetBool(data.Scene + m_veryHardModeCompletedID);
        data.InsaneCompleted = PlayerPrefsX.GetBool(data.Scene + m_insaneModeCompletedID);
		
		return data;
	}

	public static bool IsInfiniteEnabled()
	{
		string currentGameMode = GetPreviouslyLoadedLevelData().LevelMode;
		if ( currentGameMode == SavedLevelData.Mode.Infinite.ToString())
			return true;
		
		return false;
	}

	public static bool IsStarsEnabled()
	{
		string currentGameMode = GetPreviouslyLoadedLevelData().LevelMode;
		if ( currentGameMode == SavedLevelData.Mode.Stars.ToString())
			return true;
		
		return false;
	}
	
	public static bool IsHardEnabled()
	{
		string currentGameMode = GetPreviouslyLoadedLevelData().LevelMode;
		if ( currentGameMode == SavedLevelData.Mode.Hard.ToString() || currentGameMode == SavedLevelData.Mode.VeryHard.ToString() || currentGameMode == SavedLevelData.Mode.Insane.ToString())
			return true;

        return false;
	}

	public static ResourceData GetResourceData()
	{
        string[] levelKeys = { "Level001", "Level002", "Level003", "Level004", "Level005", "Level006", "Level007", "Level008", "Level009", "Level010", "Level011", "Level012" };
		ResourceData resourceData = new ResourceData();

        for (int i = 0; i < levelKeys.Length; i++)
		{
			resourceData.TrophyCount += GetLevelData(levelKeys[i]).InfiniteScore;
			resourceData.StarCount += GetLevelData(levelKeys[i]).StarsCount; 
	
            if (GetLevelData(levelKeys[i]).InsaneCompleted == true )
				resourceData.SkullCount += 3;
            else if ( GetLevelData(levelKeys[i]).VeryHardCompleted == true )
				resourceData.SkullCount += 2;
			else if ( GetLevelData(levelKeys[i]).HardCompleted == true )
			    resourceData.SkullCount += 1;
        }

		return resourceData;
	}
	
	public static void SaveMoneyAmount( int amount )
	{
        PlayerPrefs.SetInt("CurrentMoneyAmount", amount );
	}
	
	public static int GetMoneyAmount()
	{
#if FOR_TEST_PURPOSES
        return 999999999;
#else
		return PlayerPrefs.GetInt("CurrentMoneyAmount");
#endif
	}

	public static void SaveCurrentHatIndex( int index )
	{
		PlayerPrefs.SetInt("CurrentHatIndex", index );
	}
	
	public static int GetCurrentHatIndex()
	{
		return PlayerPrefs.GetInt("CurrentHatIndex", 0 );
	}

	public static void UnlockHatByIndex( int index )
	{
        PlayerPrefsX.SetBool("CustomHatUnlocked" + index.ToString(), true );
		AddCustomizationItemOwned();
	}

	public static bool IsHatUnlockedByIndex( int index )
	{
        return PlayerPrefsX.GetBool("CustomHatUnlocked" + index.ToString(), false );
	}

	public static void SaveCurrentTrailIndex( int index )
	{
		PlayerPrefs.SetInt("CurrentTrailIndex", index );
	}
	
	public static int GetCurrentTrailIndex()
	{
		return PlayerPrefs.GetInt("CurrentTrailIndex", 0 );
	}
	
	public static void UnlockTrailByIndex( int index )
	{
        PlayerPrefsX.SetBool("CustomTrailUnlocked" + index.ToString(), true );
		AddCustomizationItemOwned();
	}
	
	public static bool IsTrailUnlockedByIndex( int index )
	{
        return PlayerPrefsX.GetBool("CustomTrailUnlocked" + index.ToString(), false );
	}

	public static void AddCustomizationItemOwned()
	{
		PlayerPrefs.SetInt("CustomizationItemsOwned", PlayerPrefs.GetInt("CustomizationItemsOwned") +1 );
	}
	
	public static int CustomizationItemOwnedAmount()
	{
        return PlayerPrefs.GetInt("CustomizationItemsOwned");
	}
	
	public static CustomizationItemDefinition GetRandomLockedCustomizationItem()
	{
		List<CustomizationItemDefinition> lockedItems = new List<CustomizationItemDefinition>();
		for ( int i = 1; i < SingletonBehaviour<CustomizationItemLibrary>.Instance.Hats.Length; i++ )
		{
			CustomizationItemDefinition definition = SingletonBehaviour<CustomizationItemLibrary>.Instance.Hats[i];

			if ( !IsHatUnlockedByIndex( definition.Index ) )
				lockedItems.Add( definition );
		}
		
		for ( int i = 1; i < SingletonBehaviour<CustomizationItemLibrary>.Instance.Trails.Length; i++ )
		{
			CustomizationItemDefinition definition = SingletonBehaviour<CustomizationItemLibrary>.Instance.Trails[i];

			if ( !IsTrailUnlockedByIndex( definition.Index ) )
				lockedItems.Add( definition );
		}
		
		int index = UnityEngine.Random.Range(0, lockedItems.Count);
		return lockedItems[index];
	}
	
	public static bool HasPlayerGotAllCustomizationItems()
	{
		int totalTrailsAndHats = SingletonBehaviour<CustomizationItemLibrary>.Instance.Hats.Length - 1 + SingletonBehaviour<CustomizationItemLibrary>.Instance.Trails.Length - 1; /// -1 because 0 is a no-value index

		if ( CustomizationItemOwnedAmount() >= totalTrailsAndHats )
			return true;
		
		return false;
	}
	
	public static void SaveNewLevelsSignShown()
	{
        PlayerPrefsX.SetBool("NewLevelsSignShown", true );
	}
	
	public static bool HasNewLevelsSignShown()
	{
        return PlayerPrefsX.GetBool("NewLevelsSignShown");
	}
	
	public static void SaveNewCustomizationSignShown()
	{
        PlayerPrefsX.SetBool("NewCustomizationSignShown", true );
	}
	
	public static bool HasNewCustomizationSignShown()
	{
        return PlayerPrefsX.GetBool("NewCustomizationSignShown");
	}
	
	public static void SaveNeverShowRatePopup()
	{
		PlayerPrefsX.SetBool("NeverShowRatePopup", true );
	}
	
	public static bool GetNeverShowRatePopup()
	{
		return PlayerPrefsX.GetBool("NeverShowRatePopup");
	}

	public static void SaveLastLevelIndex( int index )
	{
		PlayerPrefs.SetInt("LastLevelIndex", index );
	}
	
	public static int GetLastLevelIndex()
	{
		return PlayerPrefs.GetInt("LastLevelIndex", 0 );
	}
}
