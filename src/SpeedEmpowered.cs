/*
 * Skill that raises the target's CharacterMovement speed by SpeedBonus for duration seconds, with
 * a visual effect attached to the model child and a sound. It does nothing if the target has no
 * CharacterMovement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpeedEmpowered : Ability
{
    public float duration;
    public float SpeedBonus;
    public GameObject speedBoostEffect;
    public override void Activate()
    {
        if (target.GetComponent<CharacterMovement>())
        {
            CharacterMovement characterMovement = target.GetComponent<CharacterMovement>();
            GameObject prefabInstance = Instantiate(speedBoostEffect, target.transform.position, Quaternion.identity);
            Destroy(prefabInstance, duration);
            prefabInstance.transform.parent = target.transform.GetChild(0).gameObject.transform;
            characterMovement.speed += SpeedBonus;
            if (AudioManager)
            {
                AudioManager.PlayOneShotMusic(AudioManager.audioCollection.gainSpeedSound);
            }
            // The coroutine later subtracts the same bonus, so overlapping casts stack and each
            // one undoes only its own share.
            StartCoroutine(Timer(SpeedBonus, duration, characterMovement));
        }
    }

    IEnumerator Timer(float bonus, float time, CharacterMovement c)
    {
        yield return new WaitForSeconds(time);
        c.speed -= bonus;
    }
}
