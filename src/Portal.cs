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
