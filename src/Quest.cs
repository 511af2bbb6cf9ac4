/*
 * Marks a quest point that completes when the player comes within 0.2 units: it removes itself
 * from its parent QuestCreator's list, raises OnQuestFound and destroys its GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class Quest : MonoBehaviour
{
    public delegate void QuestFound();
    public event QuestFound OnQuestFound;
    public GameObject player;
    QuestCreator questCreator;

    void Start()
    {
        // The parent must carry a QuestCreator; SpawnQuests parents each quest under it.
        questCreator = gameObject.transform.parent.GetComponent<QuestCreator>();
    }

    void Update()
    {
        if (Vector3.Distance(player.transform.position, transform.position) < 0.2f)
        {
            DestroyQuest();
        }
    }

    public void DestroyQuest()
    {
        questCreator.Quests.Remove(gameObject);

        if(FindObjectOfType<AudioManager>() !=null)
        {
            // Removal comes first, so the completion sound plays only while other quests remain.
            if(questCreator.Quests.Count > 0)
            {
                AudioManager.instance.PlayOneShotMusic(AudioManager.instance.audioCollection.characterCompleteMission);
            }
        }

        // Raised before Destroy, so listeners read the already reduced list count.
        if (OnQuestFound != null)
        {
            OnQuestFound();
        }

        Destroy(gameObject);
    }

    public void GetPlayer(GameObject _player)
    {
        player = _player;
    }
}
