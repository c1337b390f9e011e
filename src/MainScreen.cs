/*
 * Runs the main-screen HUD: it sets up rank, mode and best-score texts once on start, then tracks
 * score changes while enabled. Start is a coroutine that keeps the start input area off until
 * setup ends, waits a frame before reading the tutorial flag and the saved level data, and picks a
 * layout by mode in a fixed order: infinite, then stars, then hard. While enabled, the component
 * listens to GameManager.OnScoreChange to refresh the score and best texts. Other code calls
 * StartGame, ShowMainButtons, HideMainButtons and GameOver to toggle visibility and play the
 * button animations.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainScreen : MonoBehaviour{
	public Text m_scoreText;
	public Text m_bestScoreText;
	public Text m_tapToStartText;
	public GameObject m_bestScoreContent;

	public PerformanceIndicator m_perfIndicator;

	public Animation m_mainButtons;
	public AnimationClip m_mainButtonsAppearClip;
	public AnimationClip m_mainButtonsDisappearClip;

	public GameObject m_startInputArea;

	public GameObject m_rankContent;
	public Text[] m_rankTexts;

	public GameObject m_noAdsButton;

	public Text m_modeText;

	public GameObject m_hardSign;

	/// <summary>
	/// The start input area stays inactive until the end of this coroutine, so taps are ignored
	/// during setup and for 0.1 s after it.
	/// </summary>
	private IEnumerator Start() {
		m_startInputArea.SetActive(false);

		for (int i = 0; i < m_rankTexts.Length; i++) {
			// Every rank text gets the same name, indexed by the current XP level, so that index
			// must lie within LevelNames.
			m_rankTexts[i].text = SaveData.LevelNames[SaveData.GetXPLevel()];
		}
		HideAdButton ();

		yield return new WaitForEndOfFrame();
		// During the tutorial none of the mode setup runs, so the hard sign and mode text keep
		// whatever state the scene gave them.
		if (!SingletonBehaviour<IngameUIManager>.Instance.InTutorial) {
			m_hardSign.SetActive (false);
			m_modeText.text = SaveData.GetPreviouslyLoadedLevelData ().Name;

			// Only the first enabled mode is applied; a level with none of the three keeps just
			// its plain name.
			if(SaveData.IsInfiniteEnabled()){
				m_bestScoreText.text = SaveData.GetPreviouslyLoadedLevelData().InfiniteScore.ToString();
			}
			else if(SaveData.IsStarsEnabled()){
				m_rankContent.SetActive (false);
				m_bestScoreText.text = SaveData.GetPreviouslyLoadedLevelData().StarsScore.ToString();
				// For example, a level named X shows as "<localized Stars>: X".
				m_modeText.text = I2.Loc.ScriptLocalization.MainScreen.Stars + ": " + m_modeText.text;
			}
			else if (SaveData.IsHardEnabled ()) {
				m_rankContent.SetActive (false);
				m_scoreText.gameObject.SetActive (false);
				m_bestScoreContent.SetActive (false);
				m_hardSign.SetActive (true);

				string mode = SaveData.GetPreviouslyLoadedLevelData ().LevelMode;
				// LevelMode is stored as a string and compared with enum names; an unmatched value
				// leaves the mode text without a prefix.
				if (mode == SaveData.SavedLevelData.Mode.Hard.ToString()) {
					m_modeText.text = I2.Loc.ScriptLocalization.LevelSelection.Hard + ": " + m_modeText.text;
				} else if (mode == SaveData.SavedLevelData.Mode.VeryHard.ToString()) {
					m_modeText.text = I2.Loc.ScriptLocalization.LevelSelection.VeryHard + ": " + m_modeText.text;
				} else if (mode == SaveData.SavedLevelData.Mode.Insane.ToString()) {
					m_modeText.text = I2.Loc.ScriptLocalization.LevelSelection.Insane + ": " + m_modeText.text;
				}
			}
		}



		yield return new WaitForSeconds (.1f);
		m_startInputArea.SetActive(true);
	}

	public void HideAdButton(){
		if (SaveData.GetNoAds ()) {
			m_noAdsButton.SetActive (false);
		}
	}

	private void OnEnable() {
		GameManager.OnScoreChange += UpdateScore;
	}

	private void OnDisable() {
		GameManager.OnScoreChange -= UpdateScore;
	}

	private void UpdateScore(int addedScore){
		// A step of exactly 2 counts as a perfect hit; any other step only refreshes the texts.
		if(addedScore == 2){
			m_perfIndicator.ShowPerfect ();
		}
		m_scoreText.text = SingletonBehaviour<GameManager>.Instance.Score.ToString();

		//Update best if new score is larger
		if(SingletonBehaviour<GameManager>.Instance.Score > SaveData.GetPreviouslyLoadedLevelData().InfiniteScore
			&& SaveData.IsInfiniteEnabled()){
			m_bestScoreText.text = SingletonBehaviour<GameManager>.Instance.Score.ToString();
		}
		else if(SingletonBehaviour<GameManager>.Instance.Score > SaveData.GetPreviouslyLoadedLevelData().StarsScore
			&& SaveData.IsStarsEnabled()){
			m_bestScoreText.text = SingletonBehaviour<GameManager>.Instance.Score.ToString();
		}
	}

	public void StartGame(){
		m_rankContent.SetActive(false);
		m_bestScoreContent.SetActive (false);
		m_startInputArea.SetActive(false);
		m_tapToStartText.gameObject.SetActive (false);

		// Passing false plays the disappear animation but leaves the score and best visible during
		// play.
		if (!SingletonBehaviour<IngameUIManager>.Instance.InTutorial) {
			HideMainButtons (false);
		}
	}

	public void ShowMainButtons(){
		// Stop first so the appear clip restarts from its beginning even if it or the disappear
		// clip is mid-play.
		m_mainButtons.Stop();
		m_mainButtons.Play(m_mainButtonsAppearClip.name);

		// Mirrors Start: stars and infinite restore score and best, hard shows only its sign, and
		// any other mode shows neither.
		if(SaveData.IsStarsEnabled() || SaveData.IsInfiniteEnabled()){
			m_scoreText.gameObject.SetActive(true);
			m_bestScoreContent.SetActive(true);
		}
		else if (SaveData.IsHardEnabled()) {
			m_hardSign.SetActive (true);
		}
	}

	public void HideMainButtons(bool hideScore = false){
		m_mainButtons.Stop();
		m_mainButtons.Play(m_mainButtonsDisappearClip.name);
		if(hideScore){
			m_hardSign.SetActive (false);
			m_scoreText.gameObject.SetActive(false);
			m_bestScoreContent.SetActive(false);
		}
	}

	public void GameOver(){
		// Hard mode never shows a best score, matching its layout in Start.
		if (!SaveData.IsHardEnabled ()) {
			StartCoroutine (WaitAndShowBest ());
		}
	}

	private IEnumerator WaitAndShowBest(){
		// The best score appears 1.5 s after game over; calling this twice starts two timers.
		yield return new WaitForSeconds (1.5f);
		m_bestScoreContent.SetActive(true);
	}

	/// <summary>
	/// Maps CurrentLevelDef to a localized level name, prefixes it with the localized infinite
	/// label in infinite mode, writes it to the mode text and returns it. An unmatched level yields
	/// an empty name, and unlike Start no stars or hard prefix is added.
	/// </summary>
	public string UpdateModeText(){
		string sceneText = string.Empty;
		if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.TheEscape) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameTheEscape;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.OnTheRoof) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameOnTheRoof;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.JunkYard) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameJunkYard;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.Wilderness) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameWilderness;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.Downtown) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameDowntown;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.Graveyard) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameGraveyard;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.DustStorm) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameDustStorm;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.Wilderness2) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameWilderness2;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.SnowyHills) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameSnowyHills;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.AbandonedMine) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameAbandonedMine;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.Harbor) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameHarbor;
		} else if (SingletonBehaviour<LevelData>.Instance.CurrentLevelDef == LevelDef.Fields) {
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.LevelNameFields;
		}

		if(SaveData.IsInfiniteEnabled()){
			sceneText = I2.Loc.ScriptLocalization.LevelSelection.Infinite + ": " + sceneText;
		}

		m_modeText.text = sceneText;
		return sceneText;
	}
}
