using UnityEngine;

/// <summary>
/// Clears fog around itself every frame, so a light keeps revealing wherever it moves.
/// </summary>
public class LightPrefab : MonoBehaviour
{
    public float radius;
    FogOfWar instance;
    // Start is called before the first frame update
    void Start()
    {
        instance = FogOfWar.instance;
    }

    // Update is called once per frame
    void Update()
    {
        // Called per frame; the radius is read live, so later changes apply immediately.
        instance.ClearFog(transform.position, radius);
    }
}
