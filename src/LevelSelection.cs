/*
 * Builds the level-selection buttons. Awake copies the level list loaded by the LevelManager on
 * the same GameObject into SceneController, then splits it into intermediate and advanced lists.
 * SetupLevelButtons destroys any earlier buttons and instantiates one LevelButton per level of the
 * chosen mode under Parent. Each button gets its labels, data and golden stars, and the mode's
 * star total is reported through TotalStarsUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LevelSelection : MonoBehaviour
{

    [SerializeField] public GameObject Parent;
    [SerializeField] public GameObject LevelButton;
    [SerializeField] public List<LevelData> IntermediateLevelData = new List<LevelData> ();
    [SerializeField] public List<LevelData> AdvancedLevelData = new List<LevelData>();
    [SerializeField] private LevelManager lvManager;
    [SerializeField] private TotalStarsUI totalStarsUI;
    public List<GameObject> Buttons = new List<GameObject>();
    public SceneController sceneController;
    public List<LevelData> DataList;

    
    void Awake()
    {
        lvManager = GetComponent<LevelManager>();
        totalStarsUI = GetComponent<TotalStarsUI>();

        if (FindObjectOfType<SceneController>() != null) { 
            sceneController = FindObjectOfType<SceneController>();
            
        }
        // Relies on LevelManager.Awake having already filled DataList. SceneController gets its
        // own copy of the list, but the LevelData objects are shared.
        sceneController.DataList = new List<LevelData>(lvManager.DataList);
        AddData();
    }

    void Start()
    {
    }

    public void SetupLevelButtons(Mode mode)    // Call this method if button Intermediate or Advanced is pressed
    {
        Restart();

        if (mode == Mode.Intermediate)
        {
            CreateButton(IntermediateLevelData, mode);
        }

        else if (mode == Mode.Advanced)
        {
            CreateButton(AdvancedLevelData, mode);
        }

    }

    private bool ModeCondition(LevelData lvData, int row, int column)
    {
        if(lvData.row < row || lvData.column < column)
        {
            return true;
        }

        return false;
    }

    private void AddData()
    {
        DataList = new List<LevelData>(lvManager.DataList);
        foreach (LevelData lvData in DataList)
        {

            // Both dimensions must be 15 or less to count as intermediate: 15×15 is intermediate,
            // 15×16 is advanced.
            if (lvData.row <= 15 && lvData.column <= 15)
            {
                IntermediateLevelData.Add(lvData);
            }

            else
            {
                AdvancedLevelData.Add(lvData);
            }
        }
    }

    private void CreateButton(List<LevelData> dataList, Mode mode)
    {
        int totalStars = 0;
        for (int i = 0; i < dataList.Count; i++)
        {
            GameObject button = Instantiate(LevelButton, Parent.transform);
            LevelSelectionButton buttonScript = button.GetComponent<LevelSelectionButton>();
            buttonScript.RowAndColumn.text = dataList[i].row + " & " + dataList[i].column;
            buttonScript.GivenGold.text = dataList[i].TotalGivenGold.ToString();
            // The quest label shows the count over itself, for example "5/5".
            buttonScript.GivenQuest.text = dataList[i].NumberOfQuest + "/" + dataList[i].NumberOfQuest;
            buttonScript.GivenTime.text = dataList[i].TotalGivenTime.ToString();
            buttonScript.row = dataList[i].row;
            buttonScript.column = dataList[i].column;
            buttonScript.gold = dataList[i].TotalGivenGold;
            buttonScript.time = dataList[i].TotalGivenTime;
            buttonScript.quests = dataList[i].NumberOfQuest;
            buttonScript.achievedStars = dataList[i].AchievedStar;
            buttonScript.mode = mode;
            
            totalStars += dataList[i].AchievedStar;
            
            
            // AchievedStar must be 0 to 3, since GoldenStars() returns three objects. Index j
            // lights GoldenStar j+1.
            for( int j = 0; j < dataList[i].AchievedStar; j++)
            {
                buttonScript.GoldenStars()[j].SetActive(true);
            }

            buttonScript.sceneController = sceneController;
            Buttons.Add(button);
        }
        // Each level can earn three stars, so three levels with 2, 3 and 0 stars show "5/9".
        totalStarsUI.UpdateText(totalStars + "/" + dataList.Count * 3);
    }

    public void Restart()                   // Respawn button when press again
    {
        foreach (GameObject b in Buttons)
        {
            Destroy(b);
        }

        // Destroy takes effect at the end of the frame, and clearing the list now keeps the next
        // CreateButton from seeing stale entries.
        Buttons.Clear();
    }
}
