/*
 * Holds one level's values on a selection button, as filled in by LevelSelection.CreateButton.
 * EnterGameplay sends them to SceneController to start that level.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelectionButton : MonoBehaviour
{
    public SceneController sceneController;
    [Header("UI")]
    public Text RowAndColumn;
    public Text GivenGold;
    public Text GivenQuest;
    public Text GivenTime;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;
    public GameObject GoldenStar1;
    public GameObject GoldenStar2;
    public GameObject GoldenStar3;
    [Header("Data")]
    public int row;                       
    public int column;
    public int gold;
    public int time;
    public int quests;
    public int achievedStars;
    [Header("Game Mode")]
    public Mode mode;
    /// <summary>
    /// Both accessors build a fresh three-element array on each call, ordered from star 1 to star
    /// 3.
    /// </summary>
    public GameObject[] Stars()
    {
        GameObject[] list = {Star1, Star2, Star3};
        return list;
    }

    public GameObject[] GoldenStars()
    {
        GameObject[] list = {GoldenStar1, GoldenStar2, GoldenStar3};
        return list;
    }

    public void EnterGameplay()
    {
        // mode is the list's mode, which CreateButton assigns.
        sceneController.PassData(row, column, gold, time, quests, achievedStars, mode);
        sceneController.LoadGameplay();
    }
}
