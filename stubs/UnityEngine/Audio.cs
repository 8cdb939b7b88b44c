// Stand-in for the Unity engine (not Unity's code): AudioClip and AudioSource (silent; a played clip runs for its length in Time.time).
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }

        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1, m_Pitch = 1;
        [NonSerialized] bool playing;
        [NonSerialized] double startedAt;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp(value, 0, 1); } // Unity keeps volume within 0..1
        public float pitch { get => m_Pitch; set => m_Pitch = value; }

        public bool isPlaying => playing && clip != null && Time.now - startedAt < clip.length;

        public float time
        {
            get => isPlaying ? (float)(Time.now - startedAt) : 0;
            set => startedAt = Time.now - value;
        }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startedAt = Time.now;
        }

        public void Stop() => playing = false;
    }
}
