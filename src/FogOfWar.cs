/*
 * Covers given positions with fog tiles and uncovers the ones near the player every frame, letting
 * them return later. CreateFogOfWar spawns the tiles under this object. Update calls ClearFog,
 * which hides "Fog"-tagged colliders inside the sphere and records them in FogColliders.
 * ClearList, repeating from Start, reactivates every tile not recorded since its last run and then
 * empties the record.
 */
using System.Collections.Generic;
using UnityEngine;

public class FogOfWar : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static FogOfWar instance;
    //Holder
    public List<GameObject> Fog = new List<GameObject>();
    public List<GameObject> FogColliders  = new List<GameObject>();
    public GameObject Prefab;
    public GameObject Player;

    public string MinimapLayer = "Minimap";
    public string BothMapLayer = "Both";
    public string DefaultMapLayer = "Default";
    public float radius;


    void Awake()
    {
        if(instance == null)
        {
            instance = this;

            return;
        }

        Destroy(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {

        // First run after 1 second, then every 0.9 seconds.
        InvokeRepeating("ClearList", 1.0f, 0.9f);
      
    }


    // Update is called once per frame
    void Update()
    {
        ClearFog(Player.transform.position, radius);
    }

    public void CreateFogOfWar(List<Vector3> obj)
    {


        for(int i = 0; i < obj.Count; i++)
        {

             // Raised one unit so each tile sits above its given position.
             GameObject fog =  Instantiate(Prefab, obj[i] + new Vector3(0, 1, 0), Quaternion.identity);
             fog.name = "Fog " + i;
             fog.transform.SetParent(transform);

            Fog.Add(fog);
        }
    }

    public void ClearFog(Vector3 center , float radius)
    {
        Collider[] hitColliders = Physics.OverlapSphere(center, radius);

        foreach (var hitCollider in hitColliders)
        {
            if(hitCollider.gameObject.tag == "Fog")
            {
                FogColliders.Add(hitCollider.gameObject);
                hitCollider.gameObject.SetActive(false);
            }
        }
    }

    void ClearList()
    {
        foreach (GameObject fog in Fog)
        {
            // A tile stays hidden only if ClearFog recorded it since the previous run.
            if (!FogColliders.Contains(fog) && !fog.active)
            {
                fog.SetActive(true);
            }
        }

        FogColliders.Clear();
    }
}
