// Stand-in for Unity's audio types: AudioSource plays an AudioClip (no sound is made; it keeps the
// clip, its loop flag, pause state, volume and play position on the game clock, so a non-looping
// clip stops once its length has passed in the frame loop), AudioClip.Create builds a clip in code,
// and AudioRolloffMode names how a 3D sound fades with distance.
namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2,
    }

    public sealed partial class AudioClip
    {
        /// <summary>
        /// A silent clip of lengthSamples samples per channel at frequency samples a second.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        AudioClip m_clip;
        bool m_loop;
        float m_volume = 1f;
        bool m_playing;
        bool m_paused;
        float m_startTime;
        float m_pausedTime;

        /// <summary>
        /// Switching looping off mid-play lets the clip play out its current round.
        /// </summary>
        public bool loop
        {
            get { return m_loop; }
            set
            {
                float position = time;
                m_loop = value;
                m_pausedTime = position;
                m_startTime = Time.time - position;
            }
        }

        /// <summary>
        /// Setting another clip stops the one playing.
        /// </summary>
        public AudioClip clip
        {
            get { return m_clip; }
            set
            {
                if ((object)value != (object)m_clip)
                {
                    Stop();
                    m_clip = value;
                }
            }
        }

        public float volume
        {
            get { return m_volume; }
            set { m_volume = Mathf.Clamp01(value); }
        }

        /// <summary>
        /// False while paused, and once a non-looping clip has played to its end.
        /// </summary>
        public bool isPlaying
        {
            get
            {
                Elapsed();
                return m_playing && !m_paused;
            }
        }

        /// <summary>
        /// The play position in seconds; 0 when stopped.
        /// </summary>
        public float time
        {
            get
            {
                float elapsed = Elapsed();
                if (!m_playing)
                {
                    return 0f;
                }
                return m_loop && m_clip.length > 0f ? elapsed % m_clip.length : elapsed;
            }
        }

        /// <summary>
        /// Plays the clip from its start; without a clip nothing plays.
        /// </summary>
        public void Play()
        {
            m_playing = (object)m_clip != null;
            m_paused = false;
            m_startTime = Time.time;
        }

        public void Pause()
        {
            if (m_playing && !m_paused)
            {
                m_pausedTime = Elapsed();
                m_paused = m_playing;
            }
        }

        public void UnPause()
        {
            if (m_paused)
            {
                m_paused = false;
                m_startTime = Time.time - m_pausedTime;
            }
        }

        public void Stop()
        {
            m_playing = false;
            m_paused = false;
        }

        /// <summary>
        /// Seconds played since Play, not counting pauses; ends the play of a non-looping clip that
        /// has run its length.
        /// </summary>
        float Elapsed()
        {
            if (!m_playing)
            {
                return 0f;
            }
            float elapsed = m_paused ? m_pausedTime : Time.time - m_startTime;
            if (!m_loop && elapsed >= m_clip.length)
            {
                Stop();
                return 0f;
            }
            return elapsed;
        }
    }
}
