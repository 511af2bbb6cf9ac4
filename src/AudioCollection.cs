/*
 * Inspector-filled catalogue of clips, grouped by header, that AudioManager reads through its
 * audioCollection reference to choose music, UI, character and ability sounds.
 */
using UnityEngine;

public class AudioCollection : MonoBehaviour
{
    [Header("Background")]
    public AudioClip menu;
    public AudioClip ingameBackgroundMusic;
    public AudioClip winSound;
    public AudioClip loseSound;

    [Header("UI")]
    public AudioClip buttonClick;
    public AudioClip goldSound;

    [Header("Character")]
    public AudioClip characterFootstep;
    public AudioClip characterCompleteMission;

    [Header("Ability")]
    public AudioClip teleportSound;
    public AudioClip gainSpeedSound;
    public AudioClip explosionSound;
    public AudioClip gamblingSound;
    public AudioClip lanternSound;
}
