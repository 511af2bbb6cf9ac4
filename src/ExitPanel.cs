/*
 * Opens the quit-confirmation panel on Escape; Yes quits the application and No hides the panel
 * again.
 */
using UnityEngine;

public class ExitPanel : MonoBehaviour
{
    [SerializeField]
    public GameObject exitPanel;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !exitPanel.activeSelf)
        {
            exitPanel.SetActive(true);
        }
    }

    public void Yes() {
        Debug.Log("Quit Game");

        Application.Quit();
    }

    public void No() {
        exitPanel.SetActive(false);
    }
}
