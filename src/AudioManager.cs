/*
 * Plays music, one-shot effects and the looping run sound through assigned AudioSources, and
 * stores the mute setting. Start applies the saved mute flag, then restarts the music, using the
 * hard track when hard mode is saved as enabled. Shout and death helpers pick a random clip and
 * play it through PlaySFX. Music and footstep fades run as coroutines timed by scaled time.
 */
using System.Collections;
using UnityEngine;
#pragma warning disable 0649

public class AudioManager : SingletonBehaviour<AudioManager>
{
    public AudioSource m_musicSource, m_sfxSource, m_sfxSource2, m_runSource;
    public AudioClip m_hardMusic;

    [SerializeField]
    public AudioClipList Clips;

    void Start()
    {
        // Mute is applied before Play so the music never starts audible for a player who muted.
        SetAudioMuted(SaveData.IsAudioMuted());

        m_musicSource.Stop();

        if (SaveData.IsHardEnabled())
        {
            m_musicSource.clip = m_hardMusic;
        }

        m_musicSource.Play();
    }

    public static void SetAudioMuted(bool muted)
    {
        // Only sources that exist and are active right now are changed; sources created later keep
        // their own mute state.
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        if (muted)
        {
            for (int i = 0; i < audioSources.Length; i++)
            {
                audioSources[i].mute = true;
            }
        }
        else
        {
            for (int i = 0; i < audioSources.Length; i++)
            {
                audioSources[i].mute = false;
            }
        }

        SaveData.SetAudioMuted(muted);
    }

    public void PlaySFX(AudioClip clip, float volume = 1, float pitch = 1)
    {
        m_sfxSource.pitch = pitch;

        m_sfxSource.PlayOneShot(clip, volume);
    }
    public void PlaySFXSecond(AudioClip clip, float volume = 1, float pitch = 1)
    {
        m_sfxSource2.pitch = pitch;

        m_sfxSource2.PlayOneShot(clip, volume);
    }

    public void PlayShout()
    {
        // Integer Random.Range excludes the upper bound, so i is a valid index whenever the array
        // holds at least one clip.
        int i = Random.Range(0, Clips.characterShouts.Length);
        PlaySFX(Clips.characterShouts[i], 0.6f, 1);
    }

    public void PlayPerfectShout()
    {
        int i = Random.Range(0, Clips.characterPerfects.Length);
        PlaySFX(Clips.characterPerfects[i], 0.6f, 1);
        PlaySFX(Clips.phuuh, 0.6f, 1);
    }

    public void PlayDeath()
    {
        int i = Random.Range(0, Clips.characterDeaths.Length);
        PlaySFX(Clips.characterDeaths[i], 1f, 1);
    }

    public void PlayFootstep()
    {
        m_runSource.Play();
    }

    public void StopMusic()
    {
        m_musicSource.Stop();
    }

    Coroutine m_musicVolumeRoutine;
    public void FadeMusicVolumeTo(float toVolume)
    {
        // Stopping the running fade keeps two coroutines from writing the volume at once; the new
        // fade starts from wherever the old one stopped.
        if (m_musicVolumeRoutine != null)
        {
            StopCoroutine(m_musicVolumeRoutine);
        }

        m_musicVolumeRoutine = StartCoroutine(FadeMusicVolume(toVolume));
    }

    IEnumerator FadeMusicVolume(float toVolume)
    {
        float fadeTime = 0.5f;
        float timer = 0;
        float startVol = m_musicSource.volume;
        while (timer < 1)
        {
            m_musicSource.volume = Mathf.Lerp(startVol, toVolume, timer);
            // Timer runs from 0 to 1 over fadeTime scaled seconds: at 60 fps and time scale 1 it
            // gains about 0.033 a frame, so about 30 frames.
            timer += Time.deltaTime / fadeTime;
            yield return null;
        }
        m_musicSource.volume = toVolume;
    }

    public void FadeOutFootsteps()
    {
        StartCoroutine(FadeOutFootstepsRoutine());
    }

    IEnumerator FadeOutFootstepsRoutine()
    {
        float fadeTime = 6;
        float timer = 0;
        float startVol = m_runSource.volume;
        while (timer < 1)
        {
            // Footstep volume ramps toward zero over six scaled seconds.
            m_runSource.volume = Mathf.Lerp(startVol, 0, timer);
            timer += Time.deltaTime / fadeTime;
            yield return null;
        }
    }
}
