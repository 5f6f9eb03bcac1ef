// Stand-in for Unity's AudioSource, AudioClip and Animator (UnityEngine). No sound is made: a
// source only keeps whether it is playing, and a non-looped clip ends after its length in game time.
using System.Collections.Generic;

namespace UnityEngine
{
    #region audio

    /// <summary>A sound asset: only its name and length.</summary>
    public sealed class AudioClip : Object
    {
        private readonly float m_fLength;

        internal AudioClip(string _name, float _length)
        {
            name = _name;
            m_fLength = _length;
        }

        /// <summary>Length in seconds.</summary>
        public float length => m_fLength;
    }

    /// <summary>Plays a clip: keeps whether it is playing, in game time.</summary>
    public class AudioSource : Behaviour
    {
        private static readonly List<AudioSource> m_lstPlaying = new List<AudioSource>();

        private bool m_bPlaying;
        private double m_dEndTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }

        public bool isPlaying => m_bPlaying;

        /// <summary>Starts the clip from the beginning (again, if it was playing).</summary>
        public void Play()
        {
            if (clip == null) { return; }
            m_bPlaying = true;
            m_dEndTime = Time.m_dTime + clip.length;
            if (!m_lstPlaying.Contains(this)) { m_lstPlaying.Add(this); }
        }

        public void Stop()
        {
            m_bPlaying = false;
            m_lstPlaying.Remove(this);
        }

        /// <summary>Ends non-looped clips whose length has passed and forgets destroyed sources.</summary>
        internal static void StepAll()
        {
            foreach (AudioSource source in m_lstPlaying.ToArray())
            {
                if (source.m_bDestroyed || (!source.loop && Time.m_dTime + Engine.TIME_EPSILON >= source.m_dEndTime)) { source.Stop(); }
            }
        }

        internal static void ResetAll() => m_lstPlaying.Clear();
    }

    #endregion

    #region animation

    /// <summary>Plays no animation; triggers are accepted and forgotten.</summary>
    public class Animator : Behaviour
    {
        public void SetTrigger(string _name) { }
    }

    #endregion
}
