using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton that carries the chosen level into the gameplay scene, loads the scenes and
/// keeps the best stars of each preset level. Needs SaveData on the same object.
/// </summary>
public class SceneController : MonoBehaviour
{
    public static SceneController instance;
    public LevelData SceneData = new LevelData();
    public Mode mode;
    public List<LevelData> DataList = new List<LevelData>();

    private void Awake()
    {
        // A duplicate from a reloaded menu destroys itself, keeping the first instance.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PassData(int row, int column, int gold, int time, int quests, int stars, Mode mode)
    {
        SceneData = new LevelData();
        SceneData.row = row;
        SceneData.column = column;
        SceneData.TotalGivenGold = gold;
        SceneData.TotalGivenTime = time;
        SceneData.NumberOfQuest = quests;
        SceneData.AchievedStar = stars;
        this.mode = mode;
    }

    public void LoadGameplay()
    {
        // A level paused before leaving would otherwise start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    public void GotoMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Keeps the higher star count for the preset level of that size and saves the list; a custom
    /// level stores none.
    /// </summary>
    public void GetStar(int stars, int row, int column)
    {
        if (mode == Mode.Custom)
        {
            return;
        }
        foreach (LevelData data in DataList)
        {
            if (data.row == row && data.column == column && stars > data.AchievedStar)
            {
                data.AchievedStar = stars;
                GetComponent<SaveData>().SaveIntoJson(DataList);
            }
        }
    }
}
