/*
 * Reports whether any of the four on-screen direction buttons is held, read from the ButtonPressed
 * component that each button must carry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonControl : MonoBehaviour
{
    public Button Left;
    public Button Right;
    public Button Up;
    public Button Down;
    public Button[] buttons()
    {
        // A new array is built on each call.
        return new Button[] { Left, Right, Up, Down };
    }
    public bool CheckButtonPressed()
    {
        bool CheckPressed = false;
        for(int i = 0; i < buttons().Length; i++)
        {
            if (buttons()[i].GetComponent<ButtonPressed>().isPressed)
            {
                CheckPressed = true;
            }
        }

        return CheckPressed;
    }
}
