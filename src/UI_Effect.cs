using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Briefly turns the gold text red when a purchase is refused.
/// </summary>
public class UI_Effect : MonoBehaviour
{
    Color OriginalColor;

    // Start is called before the first frame update
    void Start()
    {
        OriginalColor = GoldManager.instance.TotalGoldUI.color;
        GoldManager.instance.OnNotEnoughGold += OnNotEnoughGoldNotification;

    }

    private void OnDisable()
    {
        GoldManager.instance.OnNotEnoughGold -= OnNotEnoughGoldNotification;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnNotEnoughGoldNotification()
    {
        // The colour saved at Start is put back afterward, so a refusal during the red keeps it.
        GoldManager.instance.TotalGoldUI.color = Color.red;

        StartCoroutine(NotificationIsOver(OriginalColor));
    }

    IEnumerator NotificationIsOver(Color color)
    {
        // The red lasts about 0.1 seconds before the colour is restored.
        yield return new WaitForSeconds(0.1f);
        GoldManager.instance.TotalGoldUI.color = color;
    }
}
