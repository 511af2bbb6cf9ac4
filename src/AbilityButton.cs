using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one ability slot's remaining count, icon and whether uses are consumed.
/// </summary>
public class AbilityButton : MonoBehaviour
{
    public Text Amount;
    public int amount;
    public Image image;
    public bool IsConsumable;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Must be called after changing amount, as the label does not refresh on its own.
    /// </summary>
    public void SetupUI()
    {
        Amount.text = amount.ToString();
    }
}
