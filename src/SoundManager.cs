/*
 * Plays music and effects through one AudioSource, loading each clip from Resources by its
 * SoundName. The saved sound setting decides whether either starts, but it does not affect
 * pausing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;

    AudioSource m_AudioSource;

    void Awake()
    {
        Instance = this;
        m_AudioSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayEffect(SoundName Name)
    {
        if (GameDataManager.IsOpenSound)
        {
            m_AudioSource.PlayOneShot(Resources.Load<AudioClip>(Name.ToString()));
        }
    }

    public void PlayBGM(SoundName Name)
    {
        // The clip is kept even when sound is off, ready for a later PlayBGM().
        m_AudioSource.clip = Resources.Load<AudioClip>(Name.ToString());
        PlayBGM();
    }

    public void PlayBGM()
    {
        if (GameDataManager.IsOpenSound)
        {
            m_AudioSource.Play();
        }
    }

    public void PauseBGM()
    {
        m_AudioSource.Pause();
    }
}
