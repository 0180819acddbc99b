using UnityEngine;

/// <summary>
/// Plays one music clip at a time on the AudioSource beside it, fading its volume to a target over
/// a given time and, for a fading stop, stopping the clip once the volume reaches 0. Music loops
/// unless SetLoop(false) says otherwise.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
    bool m_loop = true;
    float m_targetVolume;
    float m_fadeSpeed;
    bool m_fading;
    bool m_stopAfterFade;

    AudioSource Source
    {
        get { return GetComponent<AudioSource>(); }
    }

    /// <summary>
    /// The clip already playing only has its volume faded to the new one; another clip starts from
    /// the beginning, fading in from silence.
    /// </summary>
    public void Play(AudioClip clip, float volume, float fadeTime)
    {
        AudioSource source = Source;
        if (source.clip != clip || !source.isPlaying)
        {
            source.clip = clip;
            source.loop = m_loop;
            source.volume = fadeTime > 0f ? 0f : volume;
            source.Play();
        }
        SetVolume(volume, fadeTime);
    }

    public void SetLoop(bool loop)
    {
        m_loop = loop;
        Source.loop = loop;
    }

    public void Pause()
    {
        Source.Pause();
    }

    public void Unpause()
    {
        Source.UnPause();
    }

    public void Stop(float fadeTime)
    {
        FadeTo(0f, fadeTime);
        m_stopAfterFade = true;
        if (!m_fading)
        {
            Source.Stop();
        }
    }

    public void SetVolume(float volume, float fadeTime)
    {
        FadeTo(volume, fadeTime);
        m_stopAfterFade = false;
    }

    void FadeTo(float volume, float fadeTime)
    {
        AudioSource source = Source;
        m_targetVolume = Mathf.Clamp01(volume);
        m_fading = fadeTime > 0f && source.volume != m_targetVolume;
        if (m_fading)
        {
            m_fadeSpeed = Mathf.Abs(m_targetVolume - source.volume) / fadeTime;
        }
        else
        {
            source.volume = m_targetVolume;
        }
    }

    void Update()
    {
        if (!m_fading)
        {
            return;
        }
        AudioSource source = Source;
        source.volume = Mathf.MoveTowards(source.volume, m_targetVolume, m_fadeSpeed * Time.deltaTime);
        if (source.volume == m_targetVolume)
        {
            m_fading = false;
            if (m_stopAfterFade)
            {
                source.Stop();
            }
        }
    }
}
