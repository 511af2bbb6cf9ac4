/*
 * Skill that lights up quest locations one at a time in random order, using positions captured
 * from the quest creator at Start. Revealed positions are moved to the end of Positions and amount
 * counts them, so each random pick draws only from the unrevealed front.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class QuestVision : Ability
{
    public float radius;
    public QuestCreator questCreator;
    public GameObject prefabInstance;
    public List<Vector3> Positions = new List<Vector3>();
    public int amount = 0;

    private void Start()
    {
        questCreator = GameManager.instance.questCreator; 
        for (int i = 0; i < questCreator.Quests.Count; i++)
        {
            Positions.Add(questCreator.Quests[i].transform.position);
        }
    }
    public override void Activate()
    {
        if (Positions.Count - amount > 0)
        {
            // Example: with 4 positions and amount 1, the pick comes from indices 0 to 2. The
            // chosen position then moves to the end, and amount becomes 2.
            int RandomIndex = UnityEngine.Random.Range(0, Positions.Count - amount);
            if (prefab)
            {
                prefabInstance = Instantiate(prefab, Positions[RandomIndex], Quaternion.identity);
                prefabInstance.transform.SetParent(gameObject.transform);
                prefabInstance.GetComponent<LightPrefab>().radius = radius;
                if (AudioManager)
                {
                    AudioManager.PlayOneShotMusic(AudioManager.audioCollection.lanternSound);
                }
            }
            Vector3 TempPosition = Positions[RandomIndex];
            Positions.RemoveAt(RandomIndex);
            Positions.Add(TempPosition);
            amount++;
        }
        else
        {
            Debug.Log("All Quest Found");
        }
    }
}
