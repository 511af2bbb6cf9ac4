// Stand-in for the touch joystick asset (no touch screen here): the host's stick command sets its axes.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public float Horizontal { get; set; }
    public float Vertical { get; set; }
}
