/*
 * A shop entry that holds an item's data and UI references and handles its buy button. BuyButton
 * goes ahead only when the gold check and the inventory space check both pass. Consumables can
 * then be bought again and again, while a non-consumable is bought only if its ID is not yet in
 * the inventory.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemHolder : MonoBehaviour
{

    public string _name;
    public int _item_ID;
    public Text _description;
    public Text _priceUI;
    public Text _nameUI;
    public float _price;
    public bool _IsConsumable;
    public Ability ability;

    public Image _icon;

    public GameObject _GoldManager;
    public GameObject _ItemInventory;
    public AudioManager AudioManager;
    // Start is called before the first frame update
    void Start()
    {
        _nameUI.text = _name;
        // The AudioManager comes from the menu scene, so no Inspector field can hold it.
        AudioManager = FindObjectOfType<AudioManager>();
    }
    public void BuyButton()
    {
        ItemInventory ItemInventory = this._ItemInventory.GetComponent<ItemInventory>();

        // EnoughGold runs first and raises the not-enough-gold event on failure. IsItemHoldersFull
        // returns false for an item already owned, so more of it can be added even when every slot
        // is taken.
        if (GoldManager.instance.EnoughGold(_price) && ItemInventory.IsItemHoldersFull(gameObject) == false)
        {
            if (AudioManager != null)
            {
                // The gold sound plays once both checks pass, before the consumable check below.
                AudioManager.PlayOneShotMusic(AudioManager.audioCollection.goldSound);
            }

            if (_IsConsumable)
            {
                Debug.Log("You Have Bought " + _name);
                GoldManager.instance.BuyItem(_price);
                ItemInventory.BuyItem(gameObject);
            }
            else
            {
                if (ItemInventory.IsItemPurchased(_item_ID) == false)
                {
                    Debug.Log("You Have Bought " + _name);
                    GoldManager.instance.BuyItem(_price);
                    ItemInventory.BuyItem(gameObject);
                }
                else
                {
                    Debug.Log("The Item is not consumable");
                }

            }

            


        }


    }
}
