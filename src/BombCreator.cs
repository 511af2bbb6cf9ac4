/*
 * Skill that drops a bomb prefab just above the target and hands it the blast radius and the audio
 * manager.
 */
using UnityEngine;

public class BombCreator : Ability
{
    public GameObject prefabInstance;
    public float radius;
    public override void Activate()
    {
        prefabInstance = Instantiate(prefab, target.transform.position + new Vector3(0f, 0.2f, 0f), Quaternion.identity);
        prefabInstance.GetComponent<Bomb>().radius = radius;
        prefabInstance.GetComponent<Bomb>().AudioManager = AudioManager;
    }
}
