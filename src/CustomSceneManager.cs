/*
 * Drives the custom-game setup screen. Buttons step the row, column and quest counts, and the
 * matching Text labels show each new value. GotoGamepaly hands those counts and the typed gold and
 * time to SceneController, then loads gameplay. If a SceneController exists in the scene at Start,
 * it replaces the serialized reference.
 */
using UnityEngine;
using UnityEngine.UI;
public class CustomSceneManager : MonoBehaviour
{
    [SerializeField] public int row = 10;
    [SerializeField] public int column = 10;
    [SerializeField] public int quests = 10;
    [SerializeField] public InputField gold;
    [SerializeField] public InputField time;
    [SerializeField] public Text rowText;
    [SerializeField] public Text columnText;
    [SerializeField] public Text questsText;
    [SerializeField] public SceneController SceneController;


    // Start is called before the first frame update
    void Start()
    {
        if(FindObjectOfType<SceneController>() != null)
        this.SceneController = FindObjectOfType<SceneController>();

        rowText.text = row.ToString();
        columnText.text = column.ToString();
        questsText.text = quests.ToString();
    }

    /// <summary>
    /// int.Parse throws a FormatException on empty or non-numeric gold or time text, which stops
    /// the call before PassData and LoadGameplay run. The star count passed is 0.
    /// </summary>
    public void GotoGamepaly(){
        this.SceneController.PassData(row, column, int.Parse(gold.text), int.Parse(time.text), quests, 0, Mode.Custom);
        this.SceneController.LoadGameplay();
    }


    public void IncreaseQuest() {
        // The check runs before the increment, so starting from 10 the count can climb to 51.
        if(quests <= 50) {
            quests++;
        }
        questsText.text = quests.ToString();
    }
    public void IncreaseRow()
    {
        // Same check-then-increment order, so rows and columns top out at 23.
        if (row <= 22)
        {
            row++;
        }

        rowText.text = row.ToString();
    }

    public void IncreaseColumn()
    {
        if (column <= 22)
        {
            column++;
        }
        columnText.text = column.ToString();
    }



    public void DecreaseQuest() {
        if(quests > 0) {
            quests--;
        }
        questsText.text = quests.ToString();
    }
    public void DecreaseRow()
    {
        // The check runs before the decrement, so rows and columns bottom out at 4. Quests stop at
        // 0.
        if(row >= 5)
        {
            row--;
        }

        rowText.text = row.ToString();
    }
    

    public void DecreaseColumn()
    {
        if (column >= 5)
        {
            column--;
        }

        columnText.text = column.ToString();
    }
}
