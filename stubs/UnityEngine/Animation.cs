// Stand-in for the engine's legacy Animation, AnimationClip, AnimationState, Animator, ParticleSystem and HingeJoint (plain state, nothing is animated or emitted).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;

        /// <summary>
        /// Does nothing here, while Unity poses the object at that time of the clip.
        /// </summary>
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }

    [Serializable]
    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time;
        public float speed = 1;
        [NonSerialized] internal bool m_playing;

        public float length { get { return clip.length; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        AnimationClip m_clip;
        List<AnimationState> m_states = new List<AnimationState>();

        // The default clip; setting it also makes it known by its name.
        public AnimationClip clip
        {
            get { return m_clip; }
            set
            {
                m_clip = value;
                if (value != null && this[value.name] == null)
                    AddClip(value, value.name);
            }
        }

        public AnimationState this[string name]
        {
            get { return m_states.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return m_states.Exists(s => s.m_playing); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states.RemoveAll(s => s.name == newName);
            m_states.Add(new AnimationState { clip = clip, name = newName });
        }

        public bool Play()
        {
            return m_clip != null && Play(m_clip.name);
        }

        // Stops (and rewinds) the other clips; an already playing clip goes on where it is. An
        // inactive object plays nothing.
        public bool Play(string animation)
        {
            if (!isActiveAndEnabled)
                return false;
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in m_states)
            {
                if (s != state && s.m_playing)
                {
                    s.m_playing = false;
                    s.time = 0;
                }
            }
            // Time never advances in this stub, so a state stays playing until it is stopped or
            // another clip is played, whereas in Unity a clip that does not loop stops when it
            // ends.
            state.m_playing = true;
            return true;
        }

        public void CrossFade(string animation, float fadeLength)
        {
            // Switches at once in this stub, whereas Unity fades the weights over fadeLength
            // seconds.
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_states)
            {
                s.m_playing = false;
                s.time = 0;
            }
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_states)
                s.time = 0;
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.m_playing;
        }

        public IEnumerator GetEnumerator()
        {
            return m_states.ToArray().GetEnumerator();
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
    }

    public class ParticleSystem : Component
    {
        float m_duration = 1;
        bool m_loop;
        MinMaxGradient m_startColor = Color.white;
        [NonSerialized] bool m_playing;
        [NonSerialized] float m_playStart;

        public MainModule main { get { return new MainModule(this); } }

        // Stops by itself once main.duration seconds of scaled time have passed, unless it loops.
        public bool isPlaying
        {
            get { return m_playing && (m_loop || Time.time - m_playStart < m_duration); }
        }

        public void Play()
        {
            if (isPlaying)
                return;
            m_playing = true;
            m_playStart = Time.time;
        }

        public void Stop()
        {
            m_playing = false;
        }

        public struct MainModule
        {
            ParticleSystem m_system;

            internal MainModule(ParticleSystem system)
            {
                m_system = system;
            }

            public float duration { get { return m_system.m_duration; } set { m_system.m_duration = value; } }
            public bool loop { get { return m_system.m_loop; } set { m_system.m_loop = value; } }
            public MinMaxGradient startColor { get { return m_system.m_startColor; } set { m_system.m_startColor = value; } }
        }

        public struct MinMaxGradient
        {
            public Color color { get; set; }

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }
    }

    public class HingeJoint : Component
    {
    }
}
