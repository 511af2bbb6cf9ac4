using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Briefly turns the gold text red when a purchase is refused.
/// </summary>
public class UI_Effect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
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
        // The colour is saved first so it can be put back afterward.
        Color TempColor = GoldManager.instance.TotalGoldUI.color;

        GoldManager.instance.TotalGoldUI.color = Color.red;

        StartCoroutine(NotificationIsOver(TempColor));
    }

    IEnumerator NotificationIsOver(Color color)
    {
        // The red lasts about 0.1 seconds before the colour is restored.
        yield return new WaitForSeconds(0.1f);
        GoldManager.instance.TotalGoldUI.color = color;
    }
}
