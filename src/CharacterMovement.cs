/*
 * Drives the player's rigidbody from rebindable keys or the joystick, one axis direction at a
 * time. While walking, it keeps the camera centred over the player in x and z. Awake needs a
 * Rigidbody, a CharacterAnimator and a JoystickController on this object, with the model as child
 * 0. Movement stays frozen until canMove is set true from outside.
 */
using System;
using UnityEngine;

public class CharacterMovement : MonoBehaviour
{
    private Rigidbody _rigidbody;
    public GameObject model;
    public float speed;
    public bool isMoving;
    public bool canMove;
    public GameObject Camera;
    public GameObject MinimapController;
    public CharacterAnimator characterAnimator;
    public JoystickController joystickController;
    public AudioManager AudioManager;
    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody>();
        characterAnimator = GetComponent<CharacterAnimator>();
        joystickController = GetComponent<JoystickController>();
        model = transform.GetChild(0).gameObject;
        canMove = false;
        characterAnimator.anim = model.GetComponent<Animator>();
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!canMove)
        {
            // Clears any leftover velocity every frame while movement is locked.
            _rigidbody.velocity = new Vector3(0, 0, 0);
        }
        KeyboardControl();
    }
    void Move(Vector3 direction, float amount)
    {
        if (canMove)
        {

            if (amount > 0)
            {
                // The camera follows only horizontally, and its height is kept.
                Camera.transform.position = new Vector3(transform.position.x, Camera.transform.position.y, transform.position.z);
                model.transform.rotation = Quaternion.LookRotation(direction);
                characterAnimator.PlayAnimation("Walking");
            }
            else
            {
                characterAnimator.PlayAnimation("Idle");
            }
            _rigidbody.velocity = direction * amount;
        }
    }
    bool CallMove(string name)
    {
        // isMoving is set true on every query, so it stays true unless the final else branch
        // resets it.
        isMoving = true;
        return Input.GetKey((KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(name)));
    }
    public void KeyboardControl()
    {
        // Checks run in a fixed order, so with Left and Forward both held the player moves left;
        // no diagonal movement is produced.
        if (CallMove("Left") || joystickController.IsGoLeft())
        {
            Move(new Vector3(-1, 0, 0), speed);
        }
        else if (CallMove("Backward") || joystickController.IsGoDown())
        {
            Move(new Vector3(0, 0, -1), speed);
        }
        else if (CallMove("Right") || joystickController.IsGoRight())
        {
            Move(new Vector3(1, 0, 0), speed);
        }
        else if (CallMove("Forward") || joystickController.IsGoUp())
        {
            Move(new Vector3(0, 0, 1), speed);
        }
        else
        {
            // An amount of 0 plays Idle and sets velocity to zero, so the position passed as the
            // direction has no effect.
            Move(transform.position, 0);
            isMoving = false;
        }
    }
}
