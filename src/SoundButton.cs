/*
 * Toggles music from a menu button. Start plays the menu track if an AudioManager is found, and
 * each click flips isSoundOn and passes the new state to that AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class SoundButton : MonoBehaviour
{
    public AudioManager audioManager;
    public Image soundOnImage;
    public bool isSoundOn;

    void Start()
    {
        if (FindObjectOfType<AudioManager>() != null)
        {
            audioManager = FindObjectOfType<AudioManager>();
            audioManager.PlayMusic(audioManager.audioCollection.menu);
        }
        // A missing preference reads as 0, so the sound icon starts hidden.
        if (PlayerPrefs.GetInt("IsSoundPlaying") == 1) {
            isSoundOn = true;
        } else {
            isSoundOn = false;
        }
        soundOnImage.gameObject.SetActive(isSoundOn);
    }

    public void GetEventAudioManager()
    {
        if (audioManager != null)
        {
            audioManager.TurnOnOrOffMusic(!isSoundOn);
            isSoundOn = !isSoundOn;
            soundOnImage.gameObject.SetActive(isSoundOn);
        }
    }
}
