using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One end of a linked pair; standing inside longer than duration moves the player to the other
/// end.
/// </summary>
public class Portal : MonoBehaviour
{
    public float duration;
    public float InitialTime;
    public GameObject OtherSideOfThePortal;
    public AudioManager AudioManager;
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Accumulates per physics stay event using the frame delta.
            InitialTime += Time.deltaTime;
            if (InitialTime > duration)
            {
                // InitialTime is not reset here, so arriving inside the other portal teleports
                // back once its own stay timer passes duration.
                col.transform.position = OtherSideOfThePortal.transform.position;
                if (AudioManager)
                {
                    AudioManager.PlayOneShotMusic(AudioManager.audioCollection.teleportSound);
                }
            }

        }
    }

    /// <summary>
    /// Leaving resets the stay timer so partial waits do not carry over.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            InitialTime = 0;
        }
    }
}


/// <summary>
/// Places one portal at the player and another on a random floor tile, then links them both ways.
/// </summary>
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
        for (int i = 0; i < gameManager.Coordinates.Count; i++)
        {
            // Small lift keeps the portal just above the floor surface.
            Positions.Add(gameManager.Coordinates[i].Floor.transform.position + new Vector3(0f, 0.05f, 0f));
        }
        // Any floor tile can be chosen, including the tile under the player.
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
