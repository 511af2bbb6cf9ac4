/*
 * Slides menu panels in and out of view with coroutine moves. Start records where the
 * level-selection, custom and controls panels begin. Entering moves a panel to MainMenuPosition,
 * and exiting moves it back to its recorded spot. IsMenu tracks whether the main menu is showing;
 * the level and custom entries run only while it is set.
 */
using System.Collections;
using UnityEngine;

public class TransitionController : MonoBehaviour
{
    [SerializeField] public GameObject NavigatedButton;
    [SerializeField] public Transform LevelSelectionMenu;
    [SerializeField] public Transform CustomScene;
    [SerializeField] public Transform MainMenuPosition;
    [SerializeField] public Transform ControlsPanel;
    

    public Vector3 LevelSelectionMenuPosition;
    public Vector3 CustomScenePostion;
    public Vector3 ControlsPanelPosition;
    public bool IsMenu = true;

    public LevelSelection lvSelection;
    public AudioManager audioManager; 
    void Awake()
    {
        lvSelection = LevelSelectionMenu.GetChild(0).GetComponent<LevelSelection>();
        audioManager = FindObjectOfType<AudioManager>();
    }
    void Start()
    {
        // These are captured in Start, so each panel must be in its hidden position when the scene
        // starts.
        LevelSelectionMenuPosition = LevelSelectionMenu.position;
        CustomScenePostion = CustomScene.position;
        ControlsPanelPosition = ControlsPanel.position;
    }

    IEnumerator MoveToPosition(Vector3 newPosition, GameObject target, float time)
    {
        float elapsedTime = 0;
        Vector3 startingPos = target.transform.position;
        // Vector3.Lerp clamps t to 1, so the extra 0.1 seconds holds the target exactly on
        // newPosition for the final frames. With time 0.5, the loop runs until 0.6 seconds have
        // passed.
        while (elapsedTime < time + 0.1f)
        {
            target.transform.position = Vector3.Lerp(startingPos, newPosition, (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            yield return null;
        }
    }

    public void MovingScene(Vector3 newPos, float time, GameObject target)
    {
        StartCoroutine(MoveToPosition(newPos, target, time));
    }

    public void EnterLvSelectionMenuIntermediateMode(float time){
        if (IsMenu == true) {
            MovingScene(MainMenuPosition.position, time, LevelSelectionMenu.gameObject);
            // Buttons are rebuilt on each entry, and SetupLevelButtons destroys the previous set
            // first.
            lvSelection.SetupLevelButtons(Mode.Intermediate);
            IsMenu = false;
        }
    }

    public void EnterLvSelectionMenuAdvancedMode(float time)
    {
        if (IsMenu == true)
        {
            MovingScene(MainMenuPosition.position, time, LevelSelectionMenu.gameObject);
            lvSelection.SetupLevelButtons(Mode.Advanced);
            IsMenu = false;
        }
    }

    public void ExitLvSelectionMenu(float time) {

        if (IsMenu == false) {
            IsMenu = true;
        }
        MovingScene(LevelSelectionMenuPosition,time, LevelSelectionMenu.gameObject);
    }


    public void EnterCustomMode(float time) {
        if (IsMenu == true) {
            MovingScene(MainMenuPosition.position, time, CustomScene.gameObject);
            IsMenu = false;
        }
    }

    public void ExitCustom(float time) {
        if (IsMenu == false) {
            IsMenu = true;
        }
        MovingScene(CustomScenePostion, time, CustomScene.gameObject);
    }

    public void EnterControlsPanel(float time) {
        if (IsMenu == true) {
            IsMenu = false;
        }
        // Unlike the level and custom entries, this one slides the panel even when IsMenu is
        // already false.
        MovingScene(MainMenuPosition.position, time, ControlsPanel.gameObject);
    }

    public void ExitControlsPanel(float time) {
        if (IsMenu == false) {
            IsMenu = true;
        }
        MovingScene(ControlsPanelPosition, time, ControlsPanel.gameObject);
    }




    public void ClickSound()
    {
        audioManager.PlayOneShotMusic(audioManager.audioCollection.buttonClick);
        Debug.Log("playSound");
    }
    void Update()
    {
        // Runs every frame, so the button follows IsMenu right after any enter or exit.
        NavigatedButton.SetActive(IsMenu);
    }
}
