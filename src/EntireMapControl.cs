/*
 * Pans a map camera over the level with rebindable keys or an on-screen joystick, but only while
 * the player's CharacterMovement reports that it is not moving. GetLimit sets the pan bounds and
 * records the camera's current position. TurnOffMap switches the camera back to the Minimap render
 * texture and restores that position. The first instance becomes the static instance, later ones
 * destroy their GameObject, and Start centres the camera over the player.
 */
using UnityEngine;

public class EntireMapControl : MonoBehaviour
{
    public float xMax;
    public float yMax;
    public float xMin;
    public float yMin;

    public Camera camera;
    public Vector3 CameraInitialPosition;
    public RenderTexture EntireMap;
    public RenderTexture Minimap;
    public float CameraSpeed = 10f;
    public Joystick mapJoystick;

    public GameObject Player;

    public static EntireMapControl instance;
    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        ToPlayerPosition();
    }

    public void GetLimit(float xMax, float yMax, float xMin, float yMin)
    {
        this.xMax = xMax;
        this.xMin = xMin;
        this.yMax = yMax;
        this.yMin = yMin;
        // The snapshot is taken when GetLimit is called, so the camera must already be where the
        // minimap view should return to.
        CameraInitialPosition = camera.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.GetComponent<CharacterMovement>().isMoving == false)
        {
            this.CameraControl();
        }
    }

    public void TurnOffMap() 
    {
        if(camera.gameObject != null) {
            // Release frees the current texture's GPU memory before the camera is pointed at
            // Minimap.
            camera.targetTexture.Release();
            camera.targetTexture = Minimap;
            camera.gameObject.transform.position = CameraInitialPosition;
        }
    }

    public bool CallCameraMove(string name) 
    {
        // PlayerPrefs holds a KeyCode name under each action name, such as "CameraUp". If that
        // entry is missing or is not a KeyCode name, Enum.Parse throws.
        return Input.GetKey((KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(name)));
    }

    private void CameraControl() {

        // Keys and joystick alike stop at the bounds. Translate is in local space; the z check
        // assumes the camera looks down, so local up maps to world z.
        if ((CallCameraMove("CameraUp") || mapJoystick.Vertical > 0f) && camera.gameObject.transform.position.z < yMax) {
            // Bounds are tested before moving, so the camera can pass a bound by one step of
            // CameraSpeed times deltaTime: 10 × 0.02 = 0.2 units.
            camera.gameObject.transform.Translate(new Vector3(0, 1f, 0) * Time.deltaTime * CameraSpeed);
        }
        if ((CallCameraMove("CameraDown") || mapJoystick.Vertical < 0f) && camera.gameObject.transform.position.z > yMin)
        {
            camera.gameObject.transform.Translate(new Vector3(0, -1f, 0) * Time.deltaTime * CameraSpeed);
        }
        if ((CallCameraMove("CameraLeft") || mapJoystick.Horizontal < 0f) && camera.gameObject.transform.position.x > xMin)
        {
            camera.gameObject.transform.Translate(new Vector3(-1, 0f, 0) * Time.deltaTime * CameraSpeed);
        }
        if ((CallCameraMove("CameraRight") || mapJoystick.Horizontal > 0f) && camera.gameObject.transform.position.x < xMax)
        {
            camera.gameObject.transform.Translate(new Vector3(1, 0f, 0) * Time.deltaTime * CameraSpeed);
        }
        if (CallCameraMove("MoveCameraToPlayerPosition")) 
        {
            ToPlayerPosition();
        }

       
    }

    public void ToPlayerPosition() {
        
        // Keeps the camera's height and moves it straight over the player, ignoring the pan
        // bounds.
        camera.gameObject.transform.position = new Vector3(Player.transform.position.x, camera.gameObject.transform.position.y, Player.transform.position.z);
    }

    
}
