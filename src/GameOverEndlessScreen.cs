/*
 * Shows the endless-mode game-over screen. A star fills from the player's earlier XP toward that
 * XP plus this run's score, and the new total is saved. If the total reaches the level's
 * threshold, the XP resets and the level-up screen takes over. Otherwise, and at the top level,
 * the buttons appear and the back action becomes restart; after a level-up, ReturnFromLevelUp does
 * that instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameOverEndlessScreen : MonoBehaviour
{
	public GameObject m_buttons;
	public GameObject m_nextLevelButton;
	public Animation m_animator;
	public Image m_levelUpStar;
	public GameObject m_starParent;
	public LevelUpScreen m_lvlUpScreen;
	public Animation m_starAnimator;
	public AnimationClip m_starAnimDisappear;

    public void ShowGameOverScreen()
    {
        m_buttons.SetActive(false);

        StartCoroutine(ShowRoutine());

		if (SaveData.GetXPLevel() < SaveData.XPLevels.Length - 1)
		{
			m_levelUpStar.fillAmount = (float)SingletonBehaviour<GameManager>.Instance.XP / SaveData.XPLevels[SingletonBehaviour<GameManager>.Instance.XPLevel];
		}
    }

    private IEnumerator ShowRoutine()
    {
		m_starParent.SetActive(false);

		// Don't play star filling animation if we are at the top level
		if (SaveData.GetXPLevel() < SaveData.XPLevels.Length - 1)
		{
			m_starParent.SetActive(true);

			// Star filling
			float fillTime = 1f;
			float timer = 0f;

			float levelMaxXP = SaveData.XPLevels[SaveData.GetXPLevel()];
			float previousAmount = SingletonBehaviour<GameManager>.Instance.XP / levelMaxXP;
			// Example: a threshold of 100, earlier XP of 40 and a score of 30 fill the star from
			// 0.4 to 0.7 over about one second; the total is saved before the animation starts.
			float newAmount = (SingletonBehaviour<GameManager>.Instance.Score + SaveData.GetXP()) / levelMaxXP;

			SaveData.SaveXP(SingletonBehaviour<GameManager>.Instance.Score + SaveData.GetXP());

			while (timer < 1f)
			{
				m_levelUpStar.fillAmount = Mathf.Lerp(previousAmount, newAmount, timer);

				timer += Time.deltaTime / fillTime;
				yield return null;
			}

			if (SaveData.GetXP() >= levelMaxXP)
			{
				yield return new WaitForSeconds(0.3f);
				m_starAnimator.Play(m_starAnimDisappear.name);
				yield return new WaitForSeconds(0.2f);
				LevelUp();
				ShowLevelUp();
				yield break;
			}
		}

		SingletonBehaviour<IngameUIManager>.Instance.SetBackButtonRestartAction();
		m_buttons.SetActive(true);
		m_animator.Play();
    }

	public void LoadStarsLevel()
	{
		SaveData.SavedLevelData data = SaveData.GetPreviouslyLoadedLevelData();
		// Drops the first ten characters of the saved name and the last seven of the scene name;
		// shorter strings make Substring throw.
		SaveData.SavePreviousLevelData(data.Name.Substring(10, data.Name.Length-1-9), data.Scene.Substring(0, data.Scene.Length-7), SaveData.SavedLevelData.Mode.Stars);
		SceneHandler.LoadSceneWithLoadingScreen(data.Scene.Substring(0, data.Scene.Length-7));
	}

	private void LevelUp()
	{
		// XP beyond the threshold is not carried over: 80 saved plus a score of 50 against a
		// threshold of 100 levels up and stores 0.
		int tempLevel = SaveData.GetXPLevel();
		SaveData.SaveXP(0);

		SaveData.SaveXPLevel(tempLevel + 1);
	}

	public void ReturnFromLevelUp()
	{
		SingletonBehaviour<IngameUIManager>.Instance.SetBackButtonRestartAction();
		m_buttons.SetActive(true);
        m_animator.Play();
    }

	private void ShowLevelUp()
	{
		m_starParent.SetActive(false);
		m_lvlUpScreen.gameObject.SetActive(true);
    }
}
