/*
 * Shows the game-over screen for a hard-difficulty run. A completed run breaks the skull with
 * sound, particles and a tinted broken sprite, while a failed run starts an endless laugh loop;
 * after one more second the buttons return. When the mode just played is now marked completed,
 * restart is replaced by a next-level button and the content for the next difficulty. NextLevel
 * then saves that difficulty and reloads the same scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameOverLevelHardScreen : MonoBehaviour
{
	public GameObject m_buttons;
	public GameObject m_restartButton;
	public GameObject m_shareButton;
	public GameObject m_nextLevelButton;

	public Animation m_skullAnim;
	public AnimationClip m_skullLaughClip;
	public AnimationClip m_skullBreakClip;

	public Image m_skull;

	public Sprite m_skullBroken;

	public AudioClip m_skullBreakAudioClip;
	public AudioClip m_skullLaughAudioClip;

	public Color m_completedColor;

	public ParticleSystem m_breakParticle;

	public GameObject m_hardContent;
	public GameObject m_veryHardContent;
    public GameObject m_insaneContent;

	public bool LevelCompleted { get; set; }

	public void NextLevel()
	{
        SaveData.SavedLevelData data = SaveData.GetPreviouslyLoadedLevelData();
        // The highest completed tier decides: very hard completed chooses Insane, else hard
        // completed chooses VeryHard, else Hard.
        if (data.VeryHardCompleted)
        {
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.Insane);
        }
        else if (data.HardCompleted)
        {
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.VeryHard);
        }
        else
        {
            SaveData.SavePreviousLevelData(data.Name, data.Scene, SaveData.SavedLevelData.Mode.Hard);
        }

        SceneHandler.LoadScene(data.Scene);
	}

	public void ShowGameOverScreen()
	{
        SetButtons(false);
		m_buttons.SetActive(false);

        StartCoroutine(ShowRoutine());
	}

	private IEnumerator ShowRoutine()
	{
		if (LevelCompleted)
		{
			m_skullAnim.Play(m_skullBreakClip.name);

			// The sound plays 0.5 s into the break animation, and the broken look appears after 2
			// s in total.
			yield return new WaitForSeconds(0.5f);
			SingletonBehaviour<AudioManager>.Instance.PlaySFX(m_skullBreakAudioClip, 1f, 1f);
			yield return new WaitForSeconds(1.5f);

			m_breakParticle.Play();
			m_skull.sprite = m_skullBroken;
			m_skull.color = m_completedColor;
		}
		else
		{
			StartCoroutine(LaughRoutine());
		}

		yield return new WaitForSeconds(1f);

		SetButtons(true);

		SaveData.SavedLevelData data = SaveData.GetPreviouslyLoadedLevelData();
		string mode = data.LevelMode;

		// The mode is stored as text, so it is compared with the enum names; an Insane run gets no
		// next-level button.
		if(mode == SaveData.SavedLevelData.Mode.Hard.ToString() && data.HardCompleted)
		{
			m_restartButton.SetActive(false);
			m_nextLevelButton.SetActive(true);
			m_veryHardContent.SetActive(true);
		}
		else if(mode == SaveData.SavedLevelData.Mode.VeryHard.ToString() && data.VeryHardCompleted)
		{
			m_restartButton.SetActive(false);
			m_nextLevelButton.SetActive(true);
			m_insaneContent.SetActive(true);
        }

		m_buttons.SetActive(true);
		SingletonBehaviour<IngameUIManager>.Instance.SetBackButtonRestartAction();
	}

	private IEnumerator LaughRoutine()
	{
		// Repeats every 2.25 s with no exit; Unity stops it only when the object is disabled or
		// destroyed.
		while (true)
		{
			yield return new WaitForSeconds(2.25f);
			m_skullAnim.Play(m_skullLaughClip.name);
			SingletonBehaviour<AudioManager>.Instance.PlaySFX(m_skullLaughAudioClip, 1f, 1f);
		}
	}

	private void SetButtons(bool enabled)
	{
		m_restartButton.SetActive(enabled);
		m_shareButton.SetActive(enabled);
	}
}
