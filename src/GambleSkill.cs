/*
 * Coin-flip skill. On one outcome it takes amountOfTime seconds off the shared Timer and shows the
 * losing effect. On the other it shows the winning effect and removes one random quest from the
 * GameManager's quest creator.
 */
using System;
using UnityEngine;

public class GambleSkill : Ability
{
    public float amountOfTime;
    public float effectDuration;
    public GameObject LosingEffect;
    public GameObject WinningEffect;
    public override void Activate()
    {
        Timer timer = Timer.instance;
        QuestCreator questCreator = GameManager.instance.questCreator;
        // Integer Range excludes the maximum, so the value is 0 or 1 with even odds.
        int RandomInt = UnityEngine.Random.Range(0, 2);
        if(RandomInt == 1)
        {
            timer.TotalTimeInSecond -= amountOfTime;
            DisplayEffect(LosingEffect, effectDuration, target);
        }
        else if (RandomInt == 0)
        {
            DisplayEffect(WinningEffect, effectDuration, target);
            int RandomQuestIndex = UnityEngine.Random.Range(0, questCreator.Quests.Count);
            questCreator.Quests[RandomQuestIndex].GetComponent<Quest>().DestroyQuest();
        } 
    }
    public void DisplayEffect(GameObject effect, float time, GameObject target)
    {
        GameObject prefabInstance = Instantiate(effect, target.transform.position, Quaternion.identity);
        prefabInstance.transform.parent = target.transform;
        Destroy(prefabInstance, time);
    }
}
