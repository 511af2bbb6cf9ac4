/*
 * Skill that places a fog-clearing light above a random floor tile from GameManager.Coordinates,
 * collected at Start. It does not repeat a tile until every tile has been lit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomLightCreator : Ability
{
    public float radius;
    public GameManager gameManager;
    public GameObject prefabInstance;
    public List<Vector3> Positions = new List<Vector3>();
    public int amount = 0;
   
    private void Start()
    {
        gameManager = GameManager.instance;
        for (int i = 0; i < gameManager.Coordinates.Count; i++)
        {
            Positions.Add(gameManager.Coordinates[i].Floor.transform.position + new Vector3(0f, 0.2f, 0f));
        }
    }

    public override void Activate()
    {
        // Tiles lit this cycle sit at the end of the list; once all are lit, a new cycle begins.
        if (amount == Positions.Count)
        {
            amount = 0;
        }
        // Example: with 10 tiles and amount 3, the pick comes from indices 0 to 6, the tiles not
        // yet lit. The chosen tile moves to index 9 and amount becomes 4, and at amount 10 every
        // tile becomes eligible again.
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
}
