/*
 * Drives the pause and end-of-round panel. One button is rewired to resume play, or to reload the
 * active scene after a loss or win, and stars are shown on a win. The sound state starts from the
 * stored preference and is toggled through the game's AudioManager.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class NotificationPanel : MonoBehaviour
{
    public GameObject button;
    public GameObject starGroup;
    public Text result;
    public Image SoundOnImage;
    public Image buttonImage;
    public GameObject[] stars;
    public Sprite restartSprite;
    public SceneController sceneController;

    public bool isSoundOn;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, so sound starts off.
        if (PlayerPrefs.GetInt("IsSoundPlaying") == 1)
        {
            isSoundOn = true;
        }
        else 
        { 
            isSoundOn = false;
        }

        SoundOnImage.gameObject.SetActive(isSoundOn);
     
    }




    /// <summary>
    /// Option 1 resumes, 2 is a loss and 3 a win; any other value leaves the panel unchanged.
    /// numberOfStars is used only for option 3.
    /// </summary>
    public void NotificationPanelActive(int option, int numberOfStars)
    {
        if(option == 1)
        {
            // Clearing first keeps repeated calls from stacking handlers on the button.
            button.GetComponent<Button>().onClick.RemoveAllListeners();
            button.GetComponent<Button>().onClick.AddListener(() => {

                Timer.instance.Pause = false;
                GameManager.instance.Resume();
                Time.timeScale = 1;
                this.gameObject.SetActive(false);
            });
        }
        else if(option == 2 || option == 3)
        {
            button.GetComponent<Button>().onClick.RemoveAllListeners();
            buttonImage.sprite = restartSprite;
            result.text = "Game Over!";

            button.GetComponent<Button>().onClick.AddListener(() =>
            { 
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            });

            if (option == 3)
            {
                // Overwrites the "Game Over!" text set above.
                result.text = "You Win!";
                DisplayStar(numberOfStars);
            }
        }
    }

    void DisplayStar(int number)
    {
        starGroup.SetActive(true);

        // Turns on stars[0] to stars[number-1]; number must not exceed stars.Length.
        for (int i = 0; i < number; i++)
        {
            stars[i].SetActive(true);
        }
    }

    public void Pause()
    {
        NotificationPanelActive(1, 0);
    }

    public void GetEventAudioManager()
    {
        if (GameManager.instance.AudioManager != null)
        {

            // Passes the new state, then flips the flag so the icon matches it.
            GameManager.instance.AudioManager.GetComponent<AudioManager>().TurnOnOrOffMusic(!isSoundOn);

            isSoundOn = !isSoundOn;
            SoundOnImage.gameObject.SetActive(isSoundOn);

        }

    }

}
