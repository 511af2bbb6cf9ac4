/*
 * Shows quest progress as found/total. Awake subscribes to the QuestCreator on the same
 * GameObject, SetupUI then subscribes to each spawned quest's OnQuestFound, and OnDisable removes
 * all these handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestUI : MonoBehaviour
{
    public Text QuestDisplay;
    public QuestCreator questCreator;
    public List<GameObject> Quests;
    public int QuestAmount;

    void Awake()
    {
         questCreator = GetComponent<QuestCreator>();
         // Must run before SpawnQuests, or the creation event is missed.
         questCreator.OnQuestCreation += this.SetupUI;
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    void SetupUI()
    {
        // A copy keeps references after quests leave questCreator.Quests, so OnDisable can still
        // unsubscribe.
        Quests = new List<GameObject>(questCreator.Quests);
        QuestAmount = questCreator.Quests.Count;

        for (int i = 0; i < Quests.Count; i++)
        {
            Quests[i].GetComponent<Quest>().OnQuestFound += this.UpdateUI;
        }


        // Found quests are the difference: 3 created and 2 left gives "1/3"; at setup it reads
        // "0/3".
        QuestDisplay.text = (QuestAmount - questCreator.Quests.Count) + "/" + QuestAmount.ToString();
    }

    void UpdateUI()
    {
        QuestDisplay.text = (QuestAmount - questCreator.Quests.Count) + "/" + QuestAmount.ToString();
    }

    private void OnDisable()
    {
        for (int i = 0; i < Quests.Count; i++)
        {
            // Destroyed quests compare equal to null and are skipped.
            if( Quests[i] != null)
                Quests[i].GetComponent<Quest>().OnQuestFound -= this.UpdateUI;
        }

        questCreator.OnQuestCreation -= this.SetupUI;
    }

}
