using UnityEngine;

/// <summary>
/// Goes off on its first frame, once BombCreator has handed it radius and AudioManager: walls
/// within radius are destroyed, while the border walls that Maze tags "Edge" stay.
/// </summary>
public class Bomb : MonoBehaviour
{
    public float radius;
    public AudioManager AudioManager;

    void Start()
    {
        foreach (Collider hitCollider in Physics.OverlapSphere(transform.position, radius))
        {
            if (hitCollider.gameObject.tag == "Wall")
            {
                Destroy(hitCollider.gameObject);
            }
        }
        if (AudioManager)
        {
            AudioManager.PlayOneShotMusic(AudioManager.audioCollection.explosionSound);
        }
        Destroy(gameObject);
    }
}
