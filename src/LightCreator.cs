/*
 * Skill that places a fog-clearing light prefab just above the target, parents it under this
 * ability and sets its radius. It plays the lantern sound when an AudioManager is set.
 */
using UnityEngine;

public class LightCreator : Ability
{
    public float radius;
    public GameObject prefabInstance;
    public override void Activate()
    {
        if (prefab)
        {
            prefabInstance = Instantiate(prefab, target.transform.position + new Vector3(0f, 0.2f, 0f), Quaternion.identity);
            prefabInstance.GetComponent<LightPrefab>().radius = radius;
            prefabInstance.transform.SetParent(gameObject.transform);
            if (AudioManager)
            {
                AudioManager.PlayOneShotMusic(AudioManager.audioCollection.lanternSound);
            }
        }
    }
}
