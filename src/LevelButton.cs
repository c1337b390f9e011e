/*
 * Drives one level's entry in level selection. Start sets the localized title from LevelDef,
 * caches the label text as the level name, fills in the per-mode stats from saved level data and
 * marks the button if it was the last one chosen. OnEnable re-checks the unlock requirement
 * against saved resources each time the button is shown. Stars mode always loads. Hard and
 * infinite open once the level has at least one star. Each load saves the list index and a
 * previous-level record (name, scene, mode), then loads the scene behind a loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public Text m_topic;
    public LevelDef m_levelDef;
    string m_levelName;
    /// <summary>
    /// Used as the SaveData key and as the scene to load. Infinite mode loads this name with
    /// "Endless" appended.
    /// </summary>
    public string m_scene;
    public bool m_unlockedFromStart;
    /// <summary>
    /// Compared with LevelSelection.LastLevelIndex to highlight the last chosen button, and saved
    /// again on every load.
    /// </summary>
    public int m_levelIndexInList;
    public GameObject m_selectedContent;

    [SerializeField]
    public LevelUnlockRequirement m_unlockRequirement;
    public GameObject m_iconTrophy;
    public GameObject m_iconStar;
    public GameObject m_iconSkull;
    public Text m_requirementCountText;
    public GameObject m_contentUnlocked;
    public GameObject m_contentLocked;
    public Animation m_trophyHighlight;
    public Text m_infiniteScoreText;
    public UILevelStar[] m_stars;
    public UILevelStar[] m_skulls;
    public Animation m_starHighlight;
    public GameObject m_starsLock;
    public GameObject[] m_starsToHideWhenLocked;
    public Animation m_starsDescription;
    public GameObject m_hardLock;
    public Animation m_hardDescription;
    public GameObject m_infiniteLock;
    public Animation m_infiniteDescription;
    public UnityEngine.UI.Image m_infiniteIcon;
    public UnityEngine.Color m_infiniteIconActiveColor;
    public AudioClip m_deniedClip;

    bool m_starsLocked;
    /// <summary>
    /// Both start locked. Only UpdateStats clears them, when the level has a star, and nothing sets
    /// them back to locked.
    /// </summary>
    bool m_hardLocked = true;
    bool m_infiniteLocked = true;

    void Start()
    {
        // A LevelDef missing from this chain keeps whatever term the label already has.
        if(m_levelDef == LevelDef.TheEscape)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameTheEscape, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.OnTheRoof)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameOnTheRoof, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.JunkYard)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameJunkYard, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.Wilderness)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameWilderness, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.Downtown)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameDowntown, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.Graveyard)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameGraveyard, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.DustStorm)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameDustStorm, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.Wilderness2)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameWilderness2, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.SnowyHills)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameSnowyHills, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.AbandonedMine)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameAbandonedMine, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.Harbor)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameHarbor, "GangOfThreeForced");
        }
        else if (m_levelDef == LevelDef.Fields)
        {
            m_topic.GetComponent<I2.Loc.Localize>().SetTerm(I2.Loc.ScriptLocalization.LevelSelection.LevelNameFields, "GangOfThreeForced");
        }

        // Whatever text the label holds here becomes the name stored in the saved previous-level
        // records.
        m_levelName = m_topic.text;
        UpdateStats();

        m_selectedContent.SetActive(false);
        // Only the button whose index matches the saved last index shows its selected content.
        if (LevelSelection.LastLevelIndex == m_levelIndexInList)
        {
            m_selectedContent.SetActive(true);
        }
    }

    void OnEnable()
    {
        ApplyLock();
    }

    /// <summary>
    /// Open from the start, unlocked from the popup by video or purchase, or once the player's
    /// total of the requirement's type reaches its count; a locked button shows that requirement.
    /// </summary>
    void ApplyLock()
    {
        // Trophies are the default. A Stars or Skulls requirement switches both the count and the
        // icon. For example, RequiredCount 10 with 12 stars unlocks the button.
        SaveData.ResourceData resources = SaveData.GetResourceData();
        int count = resources.TrophyCount;
        GameObject icon = m_iconTrophy;

        if (m_unlockRequirement.Type == LevelUnlockRequirement.LockType.Stars)
        {
            count = resources.StarCount;
            icon = m_iconStar;
        }
        else if (m_unlockRequirement.Type == LevelUnlockRequirement.LockType.Skulls)
        {
            count = resources.SkullCount;
            icon = m_iconSkull;
        }

        // Any one condition is enough, so starting unlocked, a video unlock or no-ads bypasses the
        // count.
        bool unlocked = m_unlockedFromStart || SaveData.IsLevelUnlockedViaVideo(m_scene) || SaveData.GetNoAds()
            || count >= m_unlockRequirement.RequiredCount;

        m_contentUnlocked.SetActive(unlocked);
        m_contentLocked.SetActive(!unlocked);

        // All three icons are hidden before the chosen one is shown, so exactly one is visible.
        // The required count is written even when the button is unlocked.
        m_iconTrophy.SetActive(false);
        m_iconStar.SetActive(false);
        m_iconSkull.SetActive(false);
        icon.SetActive(true);
        m_requirementCountText.text = m_unlockRequirement.RequiredCount.ToString();
    }

    void UpdateStats()
    {
        SaveData.SavedLevelData data = SaveData.GetLevelData(m_scene);

        m_starsLock.SetActive(false);
        // Fills the first StarsCount star slots, so m_stars needs at least as many entries as the
        // highest saved star count. For example, 2 saved stars fill slots 0 and 1.
        for (int i = 0; i < data.StarsCount; i++)
        {
            m_stars[i].ShowStar();
        }
        for (int i = 0; i < m_starsToHideWhenLocked.Length; i++)
        {
            m_starsToHideWhenLocked[i].SetActive(true);
        }

        // One star is enough to open both hard and infinite.
        if (data.StarsCount >= 1)
        {
            //Unlock Hard
            m_hardLocked = false;
            m_infiniteLocked = false;
        }

        // The skulls form a chain, so m_skulls needs at least three entries. Skull 0 always shows,
        // empty. Completing Hard fills it and reveals skull 1, Very Hard fills 1 and reveals 2,
        // and Insane fills 2. For example, Hard plus Very Hard gives two filled skulls and an
        // empty third.
        for (int i = 0; i < m_skulls.Length; i++)
        {
            m_skulls[i].Hide();
        }
        m_skulls[0].gameObject.SetActive(true);
        if (!m_hardLocked)
        {
            m_hardLock.SetActive(false);
            if (data.HardCompleted)
            {
                m_skulls[0].ShowStar();
                m_skulls[1].gameObject.SetActive(true);
            }
            if (data.VeryHardCompleted)
            {
                m_skulls[1].ShowStar();
                m_skulls[2].gameObject.SetActive(true);
            }
            if (data.InsaneCompleted)
            {
                m_skulls[2].ShowStar();
            }
        }

        // The score is written either way. The lock shows by default, and an unlocked level swaps
        // it for the score and the active icon color.
        m_infiniteScoreText.text = data.InfiniteScore.ToString();
        m_infiniteLock.SetActive(true);
        m_infiniteScoreText.gameObject.SetActive(false);
        if (!m_infiniteLocked)
        {
            m_infiniteIcon.color = m_infiniteIconActiveColor;
            m_infiniteLock.SetActive(false);
            m_infiniteScoreText.gameObject.SetActive(true);
        }
    }

    public void LoadInfinite()
    {
        // A locked mode plays the denied sound, pulses the star highlight and shows the mode's
        // description instead of loading.
        if (m_infiniteLocked)
        {
            AudioManager.Instance.PlaySFX(m_deniedClip);
            m_starHighlight.Play();
            m_infiniteDescription.gameObject.SetActive(true);
            m_infiniteDescription.Play();
        }
        else
        {
            SaveData.SaveLastLevelIndex(m_levelIndexInList);
            // The saved name is prefixed with the localized Infinite label, and both the saved
            // scene and the loaded scene carry the "Endless" suffix.
            SaveData.SavePreviousLevelData(I2.Loc.ScriptLocalization.LevelSelection.Infinite + ": " +  m_levelName, m_scene + "Endless", SaveData.SavedLevelData.Mode.Infinite);
            SceneHandler.LoadSceneWithLoadingScreen(m_scene + "Endless");
        }
    }

    public void LoadStars()
    {
        // Stars mode has no lock check here.
        SaveData.SaveLastLevelIndex(m_levelIndexInList);
        SaveData.SavePreviousLevelData(m_levelName, m_scene, SaveData.SavedLevelData.Mode.Stars);
        SceneHandler.LoadSceneWithLoadingScreen(m_scene);
    }

    public void LoadHard()
    {
        if (m_hardLocked)
        {
            AudioManager.Instance.PlaySFX(m_deniedClip);
            m_starHighlight.Play();
            m_hardDescription.gameObject.SetActive(true);
            m_hardDescription.Play();
        }
        else
        {
            SaveData.SaveLastLevelIndex(m_levelIndexInList);
            SaveData.SavedLevelData data = SaveData.GetLevelData(m_scene);
            // Checked from highest to lowest, this picks the next difficulty: nothing completed
            // gives Hard, Hard completed gives VeryHard, and VeryHard completed gives Insane. The
            // scene is the same in every case, so the difficulty travels only through the saved
            // mode.
            if (data.VeryHardCompleted)
            {
                SaveData.SavePreviousLevelData(m_levelName, m_scene, SaveData.SavedLevelData.Mode.Insane);
            }
            else if (data.HardCompleted)
            {
                SaveData.SavePreviousLevelData(m_levelName, m_scene, SaveData.SavedLevelData.Mode.VeryHard);
            }
            else
            {
                SaveData.SavePreviousLevelData(m_levelName, m_scene, SaveData.SavedLevelData.Mode.Hard);
            }
            SceneHandler.LoadSceneWithLoadingScreen(m_scene);
        }
    }
}
