/*
 * Plays its clip once through AudioManager.PlaySFXSecond, the first time a collider tagged Player
 * enters the trigger. Later entries are ignored.
 */
using UnityEngine;

public class PlayAudioOnCollision : MonoBehaviour
{
    private bool m_played;
    public AudioClip m_audioClip;
    public float m_volume = 1f;
    public float m_pitch = 1f;

    public void OnTriggerEnter(Collider col)
    {
        if (m_played) return;

        if (col.tag == "Player")
        {
            m_played = true;
            AudioManager.Instance.PlaySFXSecond(m_audioClip, m_volume, m_pitch);
        }
    }
}
