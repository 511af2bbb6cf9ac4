/*
 * Logs the joystick direction each frame as a single letter, choosing the axis with the larger
 * magnitude and then its sign. The four IsGo checks exclude each other, so at most one line is
 * logged per frame. Equal magnitudes, including a centred stick, log nothing.
 */
using UnityEngine;

public class TestAbility : MonoBehaviour
{

    public Joystick joystick;

    // Start is called before the first frame update
    void Start()
    {
        // Takes the first Joystick found in the scene; the checks below need one to exist.
        joystick = FindObjectOfType<Joystick>();
    }

    // Update is called once per frame
    void Update()
    {

        if (IsGoUp())
        {
            Debug.Log("U");
        }
        else if (IsGoDown())
        {
            Debug.Log("D");
        }
        else if (IsGoLeft())
        {
            Debug.Log("L");
        }
        else if (IsGoRight())
        {
            Debug.Log("R");
        }

    }



    /// <summary>
    /// Word-based variant of the same test: Horizontal 0.6 with Vertical -0.3 logs "Go Right", and
    /// equal magnitudes log "Idle".
    /// </summary>
    void TestMo()
    {
        if (Mathf.Abs(joystick.Horizontal) > Mathf.Abs(joystick.Vertical))
        {
            if (joystick.Horizontal > 0)
            {
                Debug.Log("Go Right");
            }
            else if (joystick.Horizontal < 0)
            {
                Debug.Log("Go Left");
            }
            else
            {
                Debug.Log("Idle");
            }
        }
        else if (Mathf.Abs(joystick.Horizontal) < Mathf.Abs(joystick.Vertical))
        {
            if (joystick.Vertical > 0)
            {
                Debug.Log("Go Up");
            }
            else if (joystick.Vertical < 0)
            {
                Debug.Log("Go Down");
            }
            else
            {
                Debug.Log("Idle");
            }

        }
        else
        {
            Debug.Log("Idle");
        }
    }


    public bool IsGoUp()
    {
        // Vertical must strictly dominate; with Vertical 0.5 and Horizontal -0.5 this returns
        // false.
        if (Mathf.Abs(joystick.Vertical) > Mathf.Abs(joystick.Horizontal))
        {
            if(joystick.Vertical > 0)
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
            if (joystick.Vertical < 0)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    public bool IsGoLeft()
    {
        // Horizontal must strictly dominate, mirroring the vertical checks; Horizontal -0.8 with
        // Vertical 0.2 returns true here.
        if (Mathf.Abs(joystick.Vertical) < Mathf.Abs(joystick.Horizontal))
        {
            if (joystick.Horizontal < 0)
            {
                return true;
            }

            return false;
        }

        return false;
    }

    public bool IsGoRight()
    {
        // Same dominance test as IsGoLeft with the sign reversed.
        if (Mathf.Abs(joystick.Vertical) < Mathf.Abs(joystick.Horizontal))
        {
            if (joystick.Horizontal > 0)
            {
                return true;
            }

            return false;
        }

        return false;
    }
}
