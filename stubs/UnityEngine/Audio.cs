// Stands in for the engine's audio types: AudioClip (its length read from a WAV header), AudioSource
// (playing state timed by the clip's length; no sound is made) and AudioListener.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float m_length;

        internal AudioClip()
        {
        }

        public float length
        {
            get { return m_length; }
        }

        public bool isReadyToPlay
        {
            get { return true; }
        }

        internal static AudioClip FromFile(byte[] data, string extension)
        {
            AudioClip clip = new AudioClip();
            // RIFF/WAVE: byte rate at 28, then the "data" chunk's size.
            if (extension == ".wav" && data.Length >= 44 && data[0] == 'R' && data[8] == 'W')
            {
                int byteRate = BitConverter.ToInt32(data, 28);
                int i = 12;
                while (i + 8 <= data.Length)
                {
                    int size = BitConverter.ToInt32(data, i + 4);
                    if (data[i] == 'd' && data[i + 1] == 'a' && data[i + 2] == 't' && data[i + 3] == 'a')
                    {
                        clip.m_length = byteRate > 0 ? (float)size / byteRate : 0f;
                        break;
                    }
                    i += 8 + size;
                }
            }
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_playing;
        float m_startTime;

        public AudioClip clip { get; set; }

        public bool mute { get; set; }

        public bool loop { get; set; }

        public float volume { get; set; } = 1f;

        // Playing from Play until Stop, or until the clip's length has passed when not looping.
        public bool isPlaying
        {
            get
            {
                if (!m_playing || IsNull(clip))
                {
                    return false;
                }
                return loop || Time.time - m_startTime < clip.length;
            }
        }

        public void Play()
        {
            m_playing = true;
            m_startTime = Time.time;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}
