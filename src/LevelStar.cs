/*
 * Shows one star on the level game-over screen. OnEnable finds the parent screen and reads this
 * star's score threshold from LevelData by index. StarAppear shakes the camera, marks the parent's
 * level as completed and reveals the star.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStar : MonoBehaviour
{
    public int m_starIndex;
    public Text m_scoreText;
    public GameObject m_star;
    public ParticleSystem m_particle;
    public AudioClip m_starAppearClip;

    GameOverLevelScreen m_gameOverScreen;

    public int ScoreLimit { get; private set; }

    void OnEnable()
    {
        m_gameOverScreen = GetComponentInParent<GameOverLevelScreen>();

        // An index outside 1–3 leaves ScoreLimit and the text unchanged.
        if (m_starIndex == 1)
        {
            ScoreLimit = LevelData.Instance.StarLimit1;
            m_scoreText.text = LevelData.Instance.StarLimit1.ToString();
        }
        else if (m_starIndex == 2)
        {
            ScoreLimit = LevelData.Instance.StarLimit2;
            m_scoreText.text = LevelData.Instance.StarLimit2.ToString();
        }
        else if (m_starIndex == 3)
        {
            ScoreLimit = LevelData.Instance.StarLimit3;
            m_scoreText.text = LevelData.Instance.StarLimit3.ToString();
        }
    }

    public void StarAppear()
    {
        CameraFollow.Instance.Shake(0.2f, 0.92f, 2f);
        // Any star appearing counts the level as completed. This relies on OnEnable having found a
        // parent screen.
        m_gameOverScreen.LevelCompleted = true;
        m_star.SetActive(true);
        m_particle.Play();
        AudioManager.Instance.PlaySFX(m_starAppearClip);
    }
}
