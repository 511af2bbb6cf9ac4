/*
 * Sets up a maze level, places the player, fog, quests and cameras, and then runs the level
 * through a small state machine until the timer or the quests end it. Start runs the setup steps
 * in a fixed order: level data comes first, then the maze, then the player, then everything that
 * needs the player. Update reads the shared state field every frame.
 * ItemInventory.FinishInventoryStage sets that field from outside to start play, and Result sets
 * it to EndGame when the Timer's OnTimeUp or the quest creator's OnAllQuestsFound event fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// States run in this order: shopping, a single setup frame, play, and then the end of the level.
/// </summary>
public enum GameState
{
    ItemPurchasingState,
    SetupGameplayState,
    GameplayState,
    EndGame
}

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first GameManager to wake; other scripts such as ItemInventory reach the manager
    /// through it.
    /// </summary>
    public static GameManager instance;
    [Header("Maze Element")]
    public List<MazeCell> Coordinates = new List<MazeCell>();
    [Header("Player")]
    public GameObject PlayerPrefab;
    [HideInInspector]
    public GameObject PlayerInstance;
    public FogOfWar fogOfWar;
    public Maze maze;
    public QuestCreator questCreator;
    public int NumberOfQuests;
    [Header("Miscellaneous")]
    public GameObject Camera;
    public GameObject MinimapCamera;
    public GameObject PauseButton;
    public GameObject InventoryObject;
    public GameObject Timer;
    public GameObject AbilityManager;
    public GameObject NotificationPanel;
    public GameObject MiniMap;
    public GameObject GoldManager;
    public GameObject SceneController;
    /// <summary>
    /// SetupAudio replaces this with any AudioManager found in the loaded scenes; if none is found,
    /// the Inspector value is kept.
    /// </summary>
    public GameObject AudioManager;
    public AudioManager audioManager;
    public PlatformCheck PlatformCheck;

    [Header("State of the Game")]
    public GameState state;

    private void Awake()
    {
        // The first copy to wake keeps the static slot, and any later copy destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        // Level data must be copied in before SetupMaze so that the row and column it sets are
        // used to build the maze.
        PassingData();
        SetupAudio();
        maze.SetupMaze();

        // Takes a new list from the maze's cells after they are built; the spawn index below needs
        // at least one cell.
        Coordinates = new List<MazeCell>(maze.walls);

        // The player must exist before game elements, camera and fog are set up, because each of
        // those stores or follows PlayerInstance.
        SetupPlayerPosition();
        SetupGameElements();
        SetupCamera();
        SetupFog();

        //Check Quest
        Timer.GetComponent<Timer>().OnTimeUp += GameOver;
        // Both ending events lead to Result, which unsubscribes from both so only the first one to
        // fire ends the level.
        questCreator.OnAllQuestsFound += GameCompleted;


    }

    private void PassingData()
    {
        // When no SceneController exists, for example when the scene is opened directly, the
        // Inspector values for maze size, time, quests and gold stay as set.
        if (FindObjectOfType<SceneController>() != null)
        {
            SceneController = (FindObjectOfType<SceneController>()).gameObject;

            LevelData data = SceneController.GetComponent<SceneController>().SceneData;

            maze.row = data.row;
            maze.column = data.column;
            Timer.GetComponent<Timer>().TotalTimeInSecond = data.TotalGivenTime;
            NumberOfQuests = data.NumberOfQuest;
            GoldManager.GetComponent<GoldManager>().TotalGold = data.TotalGivenGold;
        }
    }

    /// <summary>
    /// Called from the SetupGameplayState branch, so PlayerInstance and the audio lookup are
    /// already in place.
    /// </summary>
    private void SetupAbilityManager()
    {
        AbilityManager.GetComponent<AbilityManager>().Player = PlayerInstance;
        if (AudioManager != null)
        {
            AbilityManager.GetComponent<AbilityManager>().AudioManager = AudioManager.GetComponent<AudioManager>();
        }
        AbilityManager.GetComponent<AbilityManager>().SetupButtons();
    }

    public void SetupTimer(bool toggle)
    {
        // Passing true pauses the timer and false runs it.
        Timer.GetComponent<Timer>().Pause = toggle;
    }

    private void SetupPlayerPosition()
    {
        // The integer form of Random.Range excludes its upper bound, so the index is between 0 and
        // Count minus 1.
        int setupLocation = UnityEngine.Random.Range(0, Coordinates.Count);
        Vector3 SpawnPos = Coordinates[setupLocation].Floor.transform.position;
        // The 0.05 lift places the player just above the floor surface; SetupGameElements uses the
        // same offset for fog and quests.
        PlayerInstance = Instantiate(PlayerPrefab, SpawnPos + new Vector3(0,0.05f,0), Quaternion.identity);

        if (AudioManager != null)
        {
            PlayerInstance.GetComponent<CharacterMovement>().AudioManager = AudioManager.GetComponent<AudioManager>();
        }


    }

    private void SetupCamera()
    {
        //main Camera
        Camera.transform.parent = PlayerInstance.transform;
        // The camera is parented first, so the local offset on the next line is measured along the
        // player's axes. For an unrotated player at (3,0,5), the camera goes to (3,2,5), then to
        // (3,2,2.5), and is then tilted 60 degrees about X.
        Camera.transform.position = PlayerInstance.transform.position + new Vector3(0, 2.0f, 0);
        Camera.transform.localPosition = Camera.transform.localPosition + new Vector3(0f, 0f, -2.5f);
        Camera.transform.Rotate(60.0f, 0.0f, 0.0f);

        // The movement script's Camera field receives the minimap camera, not the main camera.
        PlayerInstance.GetComponent<CharacterMovement>().Camera = MinimapCamera;
        PlayerInstance.GetComponent<CharacterMovement>().MinimapController = MiniMap;

        //Minimap Camera
        MinimapCamera.transform.position = PlayerInstance.transform.position + new Vector3(0f, 2f, 0);
        Vector3 point = maze.gameObject.transform.position;
        // Gives the map its far corner and origin. For a maze at (0,0,0) with 10 rows and 12
        // columns, the call is GetLimit(11, 13, 0, 0).
        MiniMap.GetComponent<EntireMapControl>().GetLimit(point.x + maze.row + 1, point.z + maze.column + 1, point.x, point.z);
        MiniMap.GetComponent<EntireMapControl>().Player = PlayerInstance;


    }

    private void SetupGameElements()
    {
        List<Vector3> coordinatePosition = new List<Vector3>();

        for (int i = 0; i < Coordinates.Count; i++)
        {
            coordinatePosition.Add(Coordinates[i].Floor.transform.position + new Vector3(0,0.05f,0));
        }

        // Fog and quests receive the same list of lifted floor positions, and SpawnQuests is told
        // how many quests to place from it.
        fogOfWar.CreateFogOfWar(coordinatePosition);
        questCreator.SpawnQuests(coordinatePosition, NumberOfQuests);

        // Each spawned quest gets the player reference once the quests exist.
        foreach(GameObject i in questCreator.Quests)
        {
            i.GetComponent<Quest>().GetPlayer(PlayerInstance);
        }

    }
    private void SetupFog()
    {
        fogOfWar.Player = PlayerInstance;
    }

    private void SetupAudio()
    {
        if (FindObjectOfType<AudioManager>() != null)
        {
            AudioManager = (FindObjectOfType<AudioManager>()).gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The pause key is read from PlayerPrefs every frame as a KeyCode name, such as the "P"
        // that InputManager stores by default, and Enum.Parse turns it back into a key.
        if (Input.GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Pause"))))
        {
            if (state == GameState.GameplayState)
            {
                // Invoking onClick runs the button's listeners, so pressing the key has the same
                // effect as clicking the button.
                PauseButton.GetComponent<Button>().onClick.Invoke();
            }
        }
        // Escape is checked in every state, including shopping and the end screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (SceneController)
            {
                SceneController.GetComponent<SceneController>().GotoMenu();
            }
        }

        // SetupGameplayState runs once, lets the player move and cast, then moves to GameplayState,
        // which leaves the flags to Pause and Resume; EndGame reapplies its flags every frame.
        switch (state)
        {
            case GameState.ItemPurchasingState:
                if (AudioManager != null)
                {
                    // audioManager is only assigned here, so the purchase state must run before
                    // the setup state uses it; Result plays nothing without it.
                    audioManager = AudioManager.GetComponent<AudioManager>();
                    audioManager.StopPlayingBackgroundMusic();
                }
                break;
            case GameState.SetupGameplayState:
                SetupAbilityManager();
                InventoryObject.SetActive(false);
                SetupTimer(false);
                if (AudioManager != null)
                {
                    audioManager.PlayMusic(audioManager.audioCollection.ingameBackgroundMusic);
                }
                // Movement and casting are only enabled once the abilities and the timer have been
                // set up.
                PlayerInstance.GetComponent<CharacterMovement>().canMove = true;
                AbilityManager.GetComponent<AbilityManager>().canCastSkill = true;
                // Moving on right away stops this setup from running again on the next frame.
                state = GameState.GameplayState;
                
                break;
            case GameState.GameplayState:
                break;
            case GameState.EndGame:
                // While the level has ended, input and the timer stay locked even if some other
                // code turns them back on.
                PlayerInstance.GetComponent<CharacterMovement>().canMove = false;
                AbilityManager.GetComponent<AbilityManager>().canCastSkill = false;
                SetupTimer(true);
                break;
        }
    }

    private void GameOver()
    {
        Result(false);
    }

    private void GameCompleted()
    {
        Result(true);
    }

    

    private void Result(bool isWin)
    {
        // Setting the state first makes Update's EndGame branch hold the controls from the next
        // frame onward.
        state = GameState.EndGame;
        if (audioManager != null)
        {
            audioManager.StopPlayingBackgroundMusic();
        }

        NotificationPanel.SetActive(true);
        if (SceneController != null)
        {
            NotificationPanel.GetComponent<NotificationPanel>().sceneController = SceneController.GetComponent<SceneController>();

        }
        // Stops the countdown before the remaining time is read for the star count.
        SetupTimer(true);

        if (!isWin)
        {
            // A loss calls the panel with 2 and 0, while a win below calls it with 3 and the
            // number of stars.
            NotificationPanel.GetComponent<NotificationPanel>().NotificationPanelActive(2, 0);
            if (audioManager != null)
            {
                audioManager.PlayOneShotMusic(audioManager.audioCollection.loseSound);
            }
        }
        else
        {
            if (audioManager != null)
            {
                audioManager.PlayOneShotMusic(audioManager.audioCollection.winSound);
            }
            //calculate the stars 
            float TimeRemaining = Timer.GetComponent<Timer>().TotalTimeInSecond;
            float InitialTime = Timer.GetComponent<Timer>().InitialTime;
            int starsGained = 0;
            // The stars depend on what is left of InitialTime. With 180 seconds to start, 50 left
            // gives 1 star (50 is at most 60), 100 left gives 2 stars (100 is at most 120), and
            // 150 left gives 3 stars.
            if (TimeRemaining <= InitialTime / 3)
            {
                NotificationPanel.GetComponent<NotificationPanel>().NotificationPanelActive(3, 1);
                starsGained = 1;
            }
            else if(TimeRemaining <= (InitialTime*2 )/ 3)
            {
                NotificationPanel.GetComponent<NotificationPanel>().NotificationPanelActive(3, 2);
                starsGained = 2;
            }
            else
            {
                NotificationPanel.GetComponent<NotificationPanel>().NotificationPanelActive(3, 3);
                starsGained = 3;
            }

            if(starsGained > 0 && SceneController != null)
            {
                // starsGained is always 1 to 3 here; with no SceneController the level keeps none.
                SceneController.GetComponent<SceneController>().GetStar(starsGained, maze.row, maze.column);
            }

        }

        if (Timer != null)
        {
            // Unsubscribing keeps the other ending event from calling Result a second time.
            Timer.GetComponent<Timer>().OnTimeUp -= GameOver;
        }

        if (questCreator != null)
        {
            questCreator.OnAllQuestsFound -= GameCompleted;
        }

    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Does nothing when no SceneController was found at Start.
    /// </summary>
    public void GotoMenu()
    {
        if (SceneController != null)
        {
            SceneController.GetComponent<SceneController>().GotoMenu();

        }
    }

    public void Pause()
    {
        // Shows the panel in mode 1, then stops movement, casting and the timer.
        NotificationPanel.GetComponent<NotificationPanel>().NotificationPanelActive(1, 0);
        PlayerInstance.GetComponent<CharacterMovement>().canMove = false;
        AbilityManager.GetComponent<AbilityManager>().canCastSkill = false;
        SetupTimer(true);
        // Time itself stops too, until the panel's resume sets it back to 1.
        Time.timeScale = 0;
    }

    public void Resume()
    {
        // Only the movement and casting flags are turned back on here.
        PlayerInstance.GetComponent<CharacterMovement>().canMove = true;
        AbilityManager.GetComponent<AbilityManager>().canCastSkill = true;
    }

}
