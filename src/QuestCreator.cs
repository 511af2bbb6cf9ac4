/*
 * Places quest objects at randomly chosen, distinct positions and tracks them until each is found.
 * After SpawnQuests sets QuestsReady, Update raises OnAllQuestsFound on every frame in which the
 * list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestCreator : MonoBehaviour
{
    public GameObject QuestPrefab;
    public List<GameObject> Quests = new List<GameObject>();

    public bool QuestsReady = false;

    public delegate void QuestAllFound();
    public event QuestAllFound OnAllQuestsFound;

    public delegate void QuestsCreation();
    public event QuestsCreation OnQuestCreation;

    void Start()
    {
        
    }

    void Update()
    {
        if (QuestsReady)
        {
            if(Quests.Count == 0)
            {
                if (OnAllQuestsFound != null)
                {
                    OnAllQuestsFound();
                }
            }
        }
        
    }

    public void SpawnQuests(List<Vector3> positions, int amount)
    {
        for (int i = 0; i < amount; i++)
        {

            // Only the first Count - i entries are candidates, since each pick is moved to the
            // end; with 5 positions, i = 1 draws from indices 0 to 3.
            int index = Random.Range(0, positions.Count - i);

            GameObject Quest = Instantiate(QuestPrefab, positions[index], Quaternion.identity);
            Quest.transform.parent = transform;
            Quest.name = "Quest " + (i + 1);

            Vector3 position = positions[index];
            // This reorders the caller's list.
            positions.RemoveAt(index);
            positions.Add(position);


            Quests.Add(Quest);

        }
        
        QuestsReady = true;

        // Raised after QuestsReady and the full list are set, so QuestUI reads the final count.
        if(OnQuestCreation != null)
        {
            OnQuestCreation();
        }
    }
}
