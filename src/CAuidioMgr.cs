using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 声音管理: the music on one looping AudioSource, each sound effect on an AudioSource of its own,
/// all on the object "Audio". Volumes are the PlayerPrefs "music" and "sound" values (0 to 1).
/// </summary>
public class CAuidioMgr
{
    private GameObject m_AudioObj;
    private AudioSource m_Music;
    private string m_MusicName = string.Empty;
    private Dictionary<string, AudioSource> m_Effects = new Dictionary<string, AudioSource>();
    private float m_MusicVolume = 1;
    private float m_SoundVolume = 1;

    public CAuidioMgr()
    {
        // Main sets the volumes only on the first run, so later runs restore them here.
        if (PlayerPrefs.HasKey("music"))
        {
            m_MusicVolume = PlayerPrefs.GetFloat("music");
            m_SoundVolume = PlayerPrefs.GetFloat("sound");
        }
        CheckAudioObj();
    }

    /// <summary>
    /// (Re)creates the audio object when it is missing, e.g. after the scene was cleared.
    /// </summary>
    private void CheckAudioObj()
    {
        if (m_AudioObj != null)
        {
            return;
        }
        m_AudioObj = new GameObject("Audio");
        m_Music = m_AudioObj.AddComponent<AudioSource>();
        m_Music.loop = true;
        m_Music.volume = m_MusicVolume;
        m_MusicName = string.Empty;
        m_Effects.Clear();
    }

    /// <summary>
    /// play false stops the clip, wherever it plays. Otherwise isMusic true plays it as the
    /// looping music in place of the current one, and false plays it once as a sound effect.
    /// </summary>
    public void PlayAudio(string clip, bool play = true, bool isMusic = false)
    {
        CheckAudioObj();
        if (!play)
        {
            AudioSource playing = FindSource(clip);
            if (playing != null)
            {
                playing.Stop();
            }
            return;
        }
        if (isMusic)
        {
            m_MusicName = clip;
            m_Music.clip = LoadClip(clip);
            m_Music.Play();
            return;
        }
        AudioSource source;
        if (!m_Effects.TryGetValue(clip, out source))
        {
            source = m_AudioObj.AddComponent<AudioSource>();
            source.clip = LoadClip(clip);
            source.volume = m_SoundVolume;
            m_Effects[clip] = source;
        }
        source.Play();
    }

    private AudioClip LoadClip(string clip)
    {
        return Resources.Load("Audio/" + clip, typeof(AudioClip)) as AudioClip;
    }

    private AudioSource FindSource(string clip)
    {
        if (clip == m_MusicName)
        {
            return m_Music;
        }
        AudioSource source;
        m_Effects.TryGetValue(clip, out source);
        return source;
    }

    public void SetMusic(float volume)
    {
        CheckAudioObj();
        m_MusicVolume = volume;
        m_Music.volume = volume;
    }

    public void SetSoundEffect(float volume)
    {
        CheckAudioObj();
        m_SoundVolume = volume;
        foreach (AudioSource source in m_Effects.Values)
        {
            source.volume = volume;
        }
    }

    /// <summary>
    /// Whether the clip is playing now, as music or as an effect.
    /// </summary>
    public bool checkEOMIsPlaying(string clip)
    {
        CheckAudioObj();
        AudioSource source = FindSource(clip);
        return source != null && source.isPlaying;
    }
}
