/*
 * Shows the normal-level game-over screen. Stars appear one by one for each score limit reached. A
 * button into the next difficulty tier is offered once the level has at least one saved star, and
 * finally the buttons animate in and back becomes restart. NextLevel saves the chosen tier and
 * loads the scene behind a loading screen.
 */
using System.Collections;
using UnityEngine;

public class GameOverLevelScreen : MonoBehaviour
{
	public Animation m_animator;
	public GameObject m_buttons;
	public GameObject m_hardButton;

	public LevelStar m_star1;
	public LevelStar m_star2;
	public LevelStar m_star3;

	public GameObject m_hardContent;
	public GameObject m_veryHardContent;
    public GameObject m_insaneContent;

	public bool LevelCompleted { get; set; }

	public void NextLevel()
	{
        SaveData.SavedLevelData data = SaveData.GetPreviouslyLoadedLevelData();
		if (data.VeryHardCompleted)
		{
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.Insane);
        }
		else if(data.HardCompleted)
		{
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.VeryHard);
        }
		else
		
		{
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.Hard);
        }

		SceneHandler.LoadSceneWithLoadingScreen(data.Scene);
	}

	public void ShowGameOverScreen()
	{
		m_hardButton.SetActive(false);
		m_buttons.SetActive(false);

        StartCoroutine(ShowRoutine());
    }

    private IEnumerator ShowRoutine()
    {
		float delayBetweenStars = 0.5f;
        int score = SingletonBehaviour<GameManager>.Instance.Score;

		// Nested so a star appears only if all earlier ones did; with limits of 100, 200 and 300,
		// a score of 250 shows star one at 0.5 s and star two at 1 s.
		if (score >= m_star1.ScoreLimit)
		{
			yield return new WaitForSeconds(delayBetweenStars);
			m_star1.StarAppear();

			if (score >= m_star2.ScoreLimit)
			{
				yield return new WaitForSeconds(delayBetweenStars);
				m_star2.StarAppear();

				if (score >= m_star3.ScoreLimit)
				{
					yield return new WaitForSeconds(delayBetweenStars);
					m_star3.StarAppear();
				}
			}
		}

		yield return new WaitForSeconds(delayBetweenStars);

		// Show hard button
		if (SaveData.GetPreviouslyLoadedLevelData().StarsCount >= 1)
		{
			// All three labels are cleared first, so only the label for the tier NextLevel will
			// pick stays visible.
			m_hardContent.SetActive(false);
			m_veryHardContent.SetActive(false);
            m_insaneContent.SetActive(false);
            m_hardButton.SetActive(true);

			SaveData.SavedLevelData data = SaveData.GetPreviouslyLoadedLevelData();

            if (data.VeryHardCompleted)
            {
				m_insaneContent.SetActive(true);
            }
            else if (data.HardCompleted)
            {
                m_veryHardContent.SetActive(true);
            }
            else
            {
                m_hardContent.SetActive(true);
            }
        }

		m_buttons.SetActive(true);
		m_animator.Play();
		SingletonBehaviour<IngameUIManager>.Instance.SetBackButtonRestartAction();
    }
}
