/*
 * Persistent singleton that plays sound through three AudioSources it creates itself: a looping
 * music source, a one-shot effects source and a source for looping effects. TurnOnOrOffMusic
 * enables or disables all three together and saves the choice in the IsSoundPlaying PlayerPref.
 * Start restores that saved choice and defaults to on. While the sources are disabled, the
 * one-shot and loop methods do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    AudioSource musicSource;
    AudioSource musicSource_2;
    AudioSource musicSource_3;
    public AudioCollection audioCollection;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource_2 = gameObject.AddComponent<AudioSource>();
        musicSource_3 = gameObject.AddComponent<AudioSource>();
        audioCollection = GetComponent<AudioCollection>();
        // Survives scene loads, so music and the sound setting carry across scenes.
        DontDestroyOnLoad(gameObject);
        musicSource.loop = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        if (!PlayerPrefs.HasKey("IsSoundPlaying"))
        {
            PlayerPrefs.SetInt("IsSoundPlaying", 1);
        }

        if(PlayerPrefs.GetInt("IsSoundPlaying") == 1)
        {
            TurnOnOrOffMusic(true);
        }
        else
        {
            TurnOnOrOffMusic(false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void PlayMusic(AudioClip music)
    {
        musicSource.clip = music;
        // Playing sets the volume back to 0.5, undoing StopPlayingBackgroundMusic's zero.
        musicSource.volume = 0.5f;
        musicSource.Play();
    }

    public void PlayLoopSound(AudioClip music)
    {
        if (musicSource_3.enabled)
        {
            musicSource_3.clip = music;
            musicSource_3.volume = 0.4f;
            musicSource_3.Play();
            musicSource_3.loop = true;
        }
    }

    public void StopPlayingLoopSound()
    {
        // Mutes rather than stops; the clip keeps running silently until PlayLoopSound sets a new
        // one.
        musicSource_3.volume = 0;
    }
    public void StopPlayingBackgroundMusic()
    {
        musicSource.volume = 0;
    }
    public void PlayOneShotMusic(AudioClip music)
    {
        if (musicSource_2.enabled)
        {
            musicSource_2.PlayOneShot(music);
        }
    }

    public void PlayOneShotMusic(AudioClip music, float volume)
    {
        if (musicSource_2.enabled)
        {
            musicSource_2.PlayOneShot(music, volume);
        }
    }

    public void TurnOnOrOffMusic(bool toggle)
    {
        musicSource.enabled = toggle;
        musicSource_2.enabled = toggle;
        musicSource_3.enabled = toggle;
        // Stores 1 for on and 0 for off, which Start reads back on the next launch.
        if (toggle)
        {
            PlayerPrefs.SetInt("IsSoundPlaying", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsSoundPlaying", 0);
        }
    }
}
