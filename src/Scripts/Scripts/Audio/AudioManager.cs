/*
 * Keeps one audio manager alive across scenes, with separate sources for music and effects. The
 * mute states are saved in PlayerPrefs under MUSIC_KEY and SOUND_KEY, where 1 means on and a
 * missing key counts as on. Awake needs both sources set beforehand. PlayEffect indexes clips by
 * the SoundClipType value, so WIN plays clips[0].
 */
using UnityEngine;

public enum SoundClipType
{
    WIN,
}

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource musicSource;
    public AudioSource soundSource;
    public AudioClip[] clips;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        musicSource.mute = PlayerPrefs.GetInt("MUSIC_KEY", 1) == 0;
        soundSource.mute = !GetSound();
        musicSource.Play();
    }

    public void PlayEffect(SoundClipType type)
    {
        soundSource.PlayOneShot(clips[(int)type]);
    }

    public void SetMusic()
    {
        musicSource.mute = !musicSource.mute;
        PlayerPrefs.SetInt("MUSIC_KEY", musicSource.mute ? 0 : 1);
    }

    public void SetSound()
    {
        soundSource.mute = !soundSource.mute;
        PlayerPrefs.SetInt("SOUND_KEY", soundSource.mute ? 0 : 1);
    }

    public bool GetSound()
    {
        return PlayerPrefs.GetInt("SOUND_KEY", 1) == 1;
    }
}
