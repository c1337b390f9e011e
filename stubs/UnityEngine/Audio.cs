// Stand-in for the engine's AudioClip and AudioSource (plain state, nothing is played).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1;
        public float pitch = 1;
        [NonSerialized] bool m_playing;

        /// <summary>
        /// Stays true until Stop, unlike Unity, where the clip ending clears it.
        /// </summary>
        public bool isPlaying { get { return m_playing; } }

        public void Play()
        {
            m_playing = clip != null;
        }

        public void Stop()
        {
            m_playing = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
        }
    }
}
