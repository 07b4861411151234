using UnityEngine;

/// <summary>
/// Plays the button click and the music through its AudioSource, obeying the sound and music
/// settings in Constants.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController instance;

    public AudioClip ButtonClick, MainMenuMusic, InGameMusic;
    private AudioSource AS;

    void Awake()
    {
        instance = this;
        AS = GetComponent<AudioSource>();
        Singleton<GameController>.Instance.soundController = this;
    }

    public void PlayButtonClick()
    {
        if (Constants.isSoundOn())
        {
            AS.PlayOneShot(ButtonClick);
        }
    }

    public void PlayMainMenuMusic()
    {
        if (Constants.isMusicOn())
        {
            PlayMusic(MainMenuMusic);
        }
    }

    public void PlayInGameMusic()
    {
        PlayMusic(InGameMusic);
    }

    void PlayMusic(AudioClip music)
    {
        AS.clip = music;
        AS.loop = true;
        AS.Play();
    }
}
