/*
 * Skill that opens a linked pair of portals: one at the target's current spot and one on a random
 * floor tile from GameManager.Coordinates. Each Portal is pointed at the other and given the
 * shared duration and audio manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeleportationPortal : Ability
{
    GameManager gameManager;
    public float duration;
    public override void Activate()
    {
        GameObject prefabInstance = Instantiate(prefab, target.transform.position, Quaternion.identity);
        gameManager = GameManager.instance;
        prefabInstance.transform.SetParent(gameObject.transform);
        List<Vector3> Positions = new List<Vector3>();
        // Tile positions are rebuilt on every cast, 0.05 above the floor, and the random tile can
        // be the one the target already stands on.
        for (int i = 0; i < gameManager.Coordinates.Count; i++)
        {
            Positions.Add(gameManager.Coordinates[i].Floor.transform.position + new Vector3(0f, 0.05f, 0f));
        }
        Vector3 RandomPortalPlacer = Positions[UnityEngine.Random.Range(0, Positions.Count)];
        GameObject prefab2Instance = Instantiate(prefab, RandomPortalPlacer, Quaternion.identity);
        prefab2Instance.transform.SetParent(gameObject.transform);

        Portal portal_1 = prefabInstance.GetComponent<Portal>();
        portal_1.OtherSideOfThePortal = prefab2Instance;
        portal_1.AudioManager = AudioManager;
        portal_1.duration = duration;
        Portal portal_2 = prefab2Instance.GetComponent<Portal>();
        portal_2.OtherSideOfThePortal = prefabInstance;
        portal_2.AudioManager = AudioManager;
        portal_2.duration = duration;
    }
}
