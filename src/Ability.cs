/*
 * Base skill component holding a target, a prefab and audio; each skill subclass overrides the
 * empty Activate.
 */
using UnityEngine;

public class Ability : MonoBehaviour
{
    public GameObject target;
    public GameObject prefab;
    public AudioManager AudioManager;
    public void SetTarget(GameObject target)
    {
        this.target = target;
    }
    public virtual void Activate()
    {

    }
}
