using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the clips under Resources/Audio: background music on one source, each sound on a source
/// of its own. Created on first use and kept across scene loads.
/// </summary>
public class SEHAudioManager : MonoBehaviour
{
    #region private parameter

    private static SEHAudioManager mInstance = null;

    private AudioSource m_musicSource;
    private string m_strMusic;
    private List<AudioSource> m_lstSources = new List<AudioSource>();
    private Dictionary<string, AudioSource> m_dicSoundSources = new Dictionary<string, AudioSource>();
    private Dictionary<string, AudioClip> m_dicClips = new Dictionary<string, AudioClip>();
    private bool m_bMute;

    /// <summary>
    /// Every clip the game plays, loaded ahead by AdvanceResLoad.
    /// </summary>
    private string[] m_strAryClips = { "BGM", "Award", "Hit", "Biubiu", "Unlock", "button" };

    #endregion

    #region public function

    public static SEHAudioManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                GameObject obj = new GameObject("SEHAudioManager");
                DontDestroyOnLoad(obj);
                mInstance = obj.AddComponent<SEHAudioManager>();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Plays _name; a clip already playing goes on, unless _restart starts it again.
    /// </summary>
    public void PlayAudio(string _name, bool _loop, bool _restart, AudioType _type)
    {
        AudioSource source;
        if (_type == AudioType.BgMusic)
        {
            if (m_musicSource == null)
            {
                m_musicSource = CreateSource();
            }
            source = m_musicSource;
            if (m_strMusic != _name)
            {
                m_musicSource.Stop();
                m_strMusic = _name;
            }
        }
        else if (!m_dicSoundSources.TryGetValue(_name, out source))
        {
            source = CreateSource();
            m_dicSoundSources.Add(_name, source);
        }

        if (IsAudioPlaying(_name) && !_restart)
        {
            return;
        }
        source.clip = LoadClip(_name);
        source.loop = _loop;
        source.Play();
    }

    public bool IsAudioPlaying(string _name)
    {
        AudioSource source;
        if (m_strMusic == _name && m_musicSource.isPlaying)
        {
            return true;
        }
        return m_dicSoundSources.TryGetValue(_name, out source) && source.isPlaying;
    }

    /// <summary>
    /// Mutes every source, also those made later.
    /// </summary>
    public void MuteAllAudio(bool _mute)
    {
        m_bMute = _mute;
        foreach (AudioSource source in m_lstSources)
        {
            source.mute = _mute;
        }
    }

    public void AdvanceResLoad()
    {
        foreach (string str in m_strAryClips)
        {
            LoadClip(str);
        }
    }

    #endregion

    #region private function

    private AudioSource CreateSource()
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.mute = m_bMute;
        m_lstSources.Add(source);
        return source;
    }

    private AudioClip LoadClip(string _name)
    {
        AudioClip clip;
        if (!m_dicClips.TryGetValue(_name, out clip))
        {
            clip = Resources.Load<AudioClip>("Audio/" + _name);
            m_dicClips.Add(_name, clip);
        }
        return clip;
    }

    #endregion
}
