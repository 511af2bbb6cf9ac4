/*
 * Keeps this object above the player at the fixed height y while CameraFollow is set. Each frame
 * it copies the player's x and z, but holds each axis inside zMin..zMax and xMin..xMax.
 * ChangeCoordinateValue can replace those bounds at run time.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    [SerializeField]
    public GameObject player;
    public float zMax, zMin, xMax, xMin;
    public bool CameraFollow;
    public float y;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(CameraFollow == true) {
            if (player.transform.position.z < zMax && player.transform.position.z > zMin)
            {
                transform.position = new Vector3(player.transform.position.x, y, player.transform.position.z);
            }
            if (player.transform.position.z > zMax)
            {
                transform.position = new Vector3(player.transform.position.x, y, zMax);
            }

            else if (player.transform.position.z < zMin)
            {
                transform.position = new Vector3(player.transform.position.x, y, zMin);
            }

            // The x checks rebuild the position from the player's raw z, which undoes an earlier z
            // clamp. For example, a player at x 12, z 8 with xMax 10 and zMax 5 first gives (12,
            // y, 5), then (10, y, 8).
            if (player.transform.position.x > xMax)
            {
                transform.position = new Vector3(xMax, y, player.transform.position.z);
            }
            else if (player.transform.position.x < xMin)
            {
                transform.position = new Vector3(xMin, y, player.transform.position.z);
            }




            // When both axes are out of range, these corner checks restore both clamps, so the
            // example above ends at (10, y, 5).
            if (player.transform.position.z > zMax && player.transform.position.x > xMax)
            {
                transform.position = new Vector3(xMax, y, zMax);
            }
            if (player.transform.position.z > zMax && player.transform.position.x < xMin)
            {
                transform.position = new Vector3(xMin, y, zMax);
            }
            if (player.transform.position.z < zMin && player.transform.position.x > xMax)
            {
                transform.position = new Vector3(xMax, y, zMin);
            }
            if (player.transform.position.z < zMin && player.transform.position.x < xMin)
            {
                transform.position = new Vector3(xMin, y, zMin);
            }
        }
    }

    /// <summary>
    /// Arguments come in z-then-x, max-then-min order, and nothing checks that each max exceeds its
    /// min.
    /// </summary>
    public void ChangeCoordinateValue(float Zmax, float Zmin, float Xmax, float Xmin) {
        this.zMax = Zmax;
        this.zMin = Zmin;
        this.xMax = Xmax;
        this.xMin = Xmin;
    }

}
