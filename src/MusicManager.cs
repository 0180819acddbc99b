using UnityEngine;

/// <summary>
/// The game's background music: one emitter object, made when first asked for, carries the
/// AudioSource and the MusicPlayer that every call here goes to. Volumes run from 0 to 1; a fade
/// time of 0 or less acts at once.
/// </summary>
public static class MusicManager
{
    static GameObject m_emitter;
    static MusicPlayer m_player;

    public static GameObject GetMusicEmitter()
    {
        if (m_emitter == null)
        {
            m_emitter = new GameObject("MusicEmitter");
            Object.DontDestroyOnLoad(m_emitter);
            m_emitter.AddComponent<AudioSource>();
            m_player = m_emitter.AddComponent<MusicPlayer>();
        }
        return m_emitter;
    }

    public static MusicPlayer GetMusicPlayer()
    {
        GetMusicEmitter();
        return m_player;
    }

    /// <summary>
    /// Plays the clip ResMgr.LoadAudio finds by that name; a name it cannot load changes nothing.
    /// </summary>
    public static void Play(string name, float volume, float fadeTime)
    {
        AudioClip clip = ResMgr.LoadAudio(name);
        if (clip != null)
        {
            Play(clip, volume, fadeTime);
        }
    }

    public static void Play(AudioClip clip, float volume, float fadeTime)
    {
        GetMusicPlayer().Play(clip, volume, fadeTime);
    }

    public static void SetLoop(bool loop)
    {
        GetMusicPlayer().SetLoop(loop);
    }

    public static void Pause()
    {
        GetMusicPlayer().Pause();
    }

    public static void Unpause()
    {
        GetMusicPlayer().Unpause();
    }

    public static void Stop(float fadeTime)
    {
        GetMusicPlayer().Stop(fadeTime);
    }

    public static void SetVolume(float volume, float fadeTime)
    {
        GetMusicPlayer().SetVolume(volume, fadeTime);
    }
}
