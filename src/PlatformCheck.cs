/*
 * At startup on any device that is not handheld, hides both on-screen joysticks and the ad reward
 * UI; handheld devices keep them as set.
 */
using UnityEngine;

public class PlatformCheck : MonoBehaviour
{


    [Header("Joystick")]
    public GameObject Joystick;
    [Header("Slider")]
    public GameObject mapJoystick;
    [Header("AdmobGainGold")]
    public GameObject AdmobUI;
    // Start is called before the first frame update
    void Start()
    {
        if (SystemInfo.deviceType != DeviceType.Handheld)
        {
            mapJoystick.SetActive(false);
            Joystick.SetActive(false);
            AdmobUI.SetActive(false);
        }
    }
}
