using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown that only runs while Pause is false. It starts paused, so UnpauseGame must be called
/// to begin.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer instance;

    public float TotalTimeInSecond;
    public float InitialTime;
    public Text TimerText;

    public bool Pause = true;
    public delegate void TimeUpEvent();
    public event TimeUpEvent OnTimeUp;

    void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }

        else
        {
            Destroy(gameObject);
        }

        Pause = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        /// Make a copy of initial time
        InitialTime = TotalTimeInSecond;
        DisplayTime();
    }

    // Update is called once per frame
    void Update()
    {
        if (!Pause)
        {
            StartTimer();
        }
        
    }

    void StartTimer()
    {
        TotalTimeInSecond -= Time.deltaTime;
        DisplayTime();

        // Time keeps dropping while unpaused, so OnTimeUp fires every frame until something sets
        // Pause.
        if(TotalTimeInSecond <= 0)
        {
            TimerText.text = "00:00";

            if(OnTimeUp != null)
            {
                OnTimeUp();
            }

        }
    }

    /// <summary>
    /// Shows the time left, so the given time is on screen before the countdown starts.
    /// </summary>
    void DisplayTime()
    {
        // The cast comes before the division: 125.7 s gives minute 2 and second 5, shown as
        // "02:05".
        int minute = (int)TotalTimeInSecond / 60;
        int second = (int)TotalTimeInSecond - minute * 60;
        string SecondString = "";

        if (second >= 10)
        {
            SecondString = second.ToString();
        }
        else
        {
            SecondString = "0" + second.ToString();
        }


        string timer = "";

        if(minute >= 10)
        {
            timer = minute + ":" + SecondString;
        }
        else
        {
            timer = "0" + minute + ":" + SecondString;
        }

        TimerText.text = timer;
    }

    public void PauseGame()
    {
        Pause = true;
    }

    public void UnpauseGame()
    {
        Pause = false;
    }
}
