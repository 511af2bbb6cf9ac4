using UnityEngine;
using UnityEngine.UI;

public class PurchasedItem : MonoBehaviour
{
    public Image ItemIcon;
    public Text AmountUI;
    public int Amount;
    public int ItemID;
    public float _price;
    /// <summary>
    /// "new" hides Object.name, so this is a separate field from the GameObject name.
    /// </summary>
    public new string name;
    public Ability ability;

    public bool IsConsumable = true; 
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateUI()
    {
        AmountUI.text = Amount.ToString();
    }
    /// <summary>
    /// The gold is refunded before the inventory update, at the stored price of one unit.
    /// </summary>
    public void SellButton()
    {
        GoldManager.instance.SellItem(_price);
        GetComponentInParent<ItemInventory>().SellItem(gameObject);
    }

}
