/*
 * Turns the axes of a joystick, found by the "CharacterJoystick" tag in Awake, into four direction
 * checks. Only the axis with the larger magnitude counts, so at most one check is true at a time.
 * When the two magnitudes are equal, including when the stick is at rest, all four are false. For
 * example, Vertical 0.6 and Horizontal -0.4 makes only IsGoUp true.
 */
using UnityEngine;

public class JoystickController : MonoBehaviour
{
    public Joystick joystick;

    void Awake()
    {
        // Needs an object with that tag and a Joystick component to be in the scene when Awake
        // runs.
        joystick = GameObject.FindWithTag("CharacterJoystick").GetComponent<Joystick>();
    }

    public bool IsGoUp()
    {
        if (Mathf.Abs(joystick.Vertical) > Mathf.Abs(joystick.Horizontal))
        {
            if (joystick.Vertical > 0.0f)
            {
                return true;
            }
            return false;
        }
        return false;


    }
    public bool IsGoDown()
    {
        if (Mathf.Abs(joystick.Vertical) > Mathf.Abs(joystick.Horizontal))
        {
            if (joystick.Vertical < 0.0f)
            {
                return true;
            }
            return false;
        }
        return false;
    }
    public bool IsGoLeft()
    {
        // Strict comparisons in both directions mean a perfect diagonal counts as neither vertical
        // nor horizontal.
        if (Mathf.Abs(joystick.Vertical) < Mathf.Abs(joystick.Horizontal))
        {
            if (joystick.Horizontal < 0.0f)
            {
                return true;
            }
            return false;
        }
        return false;
    }
    public bool IsGoRight()
    {
        if (Mathf.Abs(joystick.Vertical) < Mathf.Abs(joystick.Horizontal))
        {
            if (joystick.Horizontal > 0.0f)
            {
                return true;
            }
            return false;
        }
        return false;
    }

}
