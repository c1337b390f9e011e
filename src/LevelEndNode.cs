/*
 * A finish-line trigger. The first Player entry plays the animation and gong, fades the footsteps,
 * saves stars in Stars mode and ends the game with the success flag. It also shakes the camera,
 * records hard-mode progress when enabled, and marks the hard-mode game-over screen as completed.
 * m_collected makes this happen once.
 */
using UnityEngine;

public class LevelEndNode : MonoBehaviour
{
	private bool m_collected = false;
	public Animation m_animator;

	private void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player" && !m_collected)
		{
			m_collected = true;

			m_animator.Play();
			SingletonBehaviour<AudioManager>.Instance.PlaySFX(SingletonBehaviour<AudioManager>.Instance.Clips.gong, 1f, 1f);
			SingletonBehaviour<AudioManager>.Instance.FadeOutFootsteps();

			string mode = SaveData.GetPreviouslyLoadedLevelData().LevelMode;

			// The mode is stored as a string and compared with the enum value's name.
			if(mode == SaveData.SavedLevelData.Mode.Stars.ToString())
			{
				//Save number of stars
				SingletonBehaviour<LevelData>.Instance.SaveNormalModeStars();
			}

			SingletonBehaviour<GameManager>.Instance.GameOver(false);
			SingletonBehaviour<CameraFollow>.Instance.Shake(0.5f, 0.93f, 3f);

			// SaveHardModeCompleted records only the first uncompleted tier of Hard, VeryHard and
			// Insane.
			if (SaveData.IsHardEnabled())
			{
				SingletonBehaviour<LevelData>.Instance.SaveHardModeCompleted();
			}

			SingletonBehaviour<IngameUIManager>.Instance.m_gameOverLevelHardScreen.LevelCompleted = true;
		}
	}
}
