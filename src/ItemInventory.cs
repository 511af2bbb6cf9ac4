/*
 * Tracks purchases across a fixed set of slot objects, which are the children of this object.
 * PurchasedItems holds the shop entries that were bought and RecordedItemID holds their IDs in the
 * same order. Filled slots are kept at the front of PurchasedItemHolders. BuyItem fills the next
 * free slot or adds to a stack, and SellItem takes from a stack or empties the slot and moves it
 * to the end. FinishInventoryStage hands the filled slots to AbilityManager and sets GameManager's
 * state to SetupGameplayState, which GameManager.Update then acts on.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInventory : MonoBehaviour
{

    public List<GameObject> PurchasedItems = new List<GameObject>();
    public List<GameObject> PurchasedItemHolders = new List<GameObject>();
    public List<int> RecordedItemID = new List<int>();

    void Awake()
    {
        // Slots are collected in hierarchy order during Awake, before any purchase can happen.
        for (int i = 0; i < transform.childCount; i++)
        {
            PurchasedItemHolders.Add(transform.GetChild(i).gameObject);
        }


    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BuyItem(GameObject item)
    {
        ItemHolder itemHolder = item.GetComponent<ItemHolder>();
        if (IsItemPurchased(itemHolder._item_ID) == false)
        {
            // The next free slot is at the index equal to the number of different items owned. For
            // example, with two items owned, the third child is filled.
            PurchasedItem purchased = PurchasedItemHolders[PurchasedItems.Count].GetComponent<PurchasedItem>();

            purchased.ItemIcon.sprite = itemHolder._icon.sprite;
            purchased.ItemID = itemHolder._item_ID;
            purchased.name = itemHolder._name;
            purchased.ability = itemHolder.ability;
            purchased.IsConsumable = itemHolder._IsConsumable;
            purchased.Amount += 1;
            purchased._price = itemHolder._price;
            purchased.UpdateUI();

            PurchasedItems.Add(item);
            RecordedItemID.Add(itemHolder._item_ID);
        }
        else
        {
            // An item already owned adds one to the amount in the slot whose ItemID matches.
            foreach (GameObject i in PurchasedItemHolders)
            {
                PurchasedItem purchased = i.GetComponent<PurchasedItem>();
                if (purchased.ItemID == itemHolder._item_ID)
                {
                    purchased.Amount += 1;
                    purchased.UpdateUI();
                    break;
                }
            }
        }
    }

    public void SellItem(GameObject item)
    {
        PurchasedItem purchasedItem = item.GetComponent<PurchasedItem>();

        // Selling the last unit empties the slot; larger stacks just lose one.
        if (purchasedItem.Amount == 1)
        {
            // GetPurchasedItem maps the slot's ID back to the shop entry that was stored when the
            // item was bought.
            PurchasedItems.Remove(GetPurchasedItem(purchasedItem.ItemID));
            RecordedItemID.Remove(purchasedItem.ItemID);

            purchasedItem.ItemIcon.sprite = null;
            purchasedItem.AmountUI.text = null;
            purchasedItem.Amount = 0;
            // An ItemID of -1 marks the slot as empty, and FinishInventoryStage only takes slots
            // with a positive ID.
            purchasedItem.ItemID = -1;
            purchasedItem._price = 0.0f;
            purchasedItem.name = null;
            purchasedItem.ability = null;
            purchasedItem.IsConsumable = true;

            // Swaps the emptied slot's position with each later slot in turn. With slots A, B, C,
            // D and B emptied, B first trades places with C and then with D, giving the order A,
            // C, D, B on screen.
            for (int i = 0; i < PurchasedItemHolders.Count; i++)
            {
                if (PurchasedItemHolders.IndexOf(item) < i)
                {
                    Vector3 temp = item.transform.position;

                    item.transform.position = PurchasedItemHolders[i].transform.position;
                    PurchasedItemHolders[i].transform.position = temp;
                }
            }
            PurchasedItemHolders.Remove(item);
            // Moving the emptied slot to the end of the list makes the list match the new
            // on-screen order and keeps the filled slots at the front.
            PurchasedItemHolders.Add(item);


        }
        else if (purchasedItem.Amount > 1)
        {
            // An amount of zero or less matches neither branch and changes nothing.
            purchasedItem.Amount -= 1;
            purchasedItem.UpdateUI();
        }

    }

    public void FinishInventoryStage()
    {
        for (int i = 0; i < PurchasedItemHolders.Count; i++)
        {
            if (PurchasedItemHolders[i].GetComponent<PurchasedItem>().ItemID > 0)
            {
                AbilityManager.instance.Items.Add(PurchasedItemHolders[i].GetComponent<PurchasedItem>());
            }
        }
        AbilityManager.instance.SetupAbilities();
        GameManager.instance.state = GameState.SetupGameplayState;
    }

    public bool IsItemHoldersFull(GameObject item)
    {
        if (IsItemPurchased(item.GetComponent<ItemHolder>()._item_ID))
        {
            return false;
        }
        // A new item needs a free slot. With 4 slots and 4 different items owned, this returns
        // true.
        if (PurchasedItems.Count >= PurchasedItemHolders.Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs a linear search through the recorded IDs and stops at the first match.
    /// </summary>
    public bool IsItemPurchased(int item_ID)
    {
        bool temp = false;
        for (int i = 0; i < RecordedItemID.Count; i++)
        {
            if (item_ID == RecordedItemID[i])
            {
                temp = true;
                Debug.Log("Item is already purchased");
                break;
            }
        }
        return temp;
    }

    private GameObject GetPurchasedItem(int item_ID)
    {

        if (IsItemPurchased(item_ID))
        {
            foreach (GameObject i in PurchasedItems)
            {
                if (i.GetComponent<ItemHolder>()._item_ID == item_ID)
                {
                    return i;
                }
            }
        }
        // Returns null when the ID is not recorded; List.Remove then finds nothing to remove and
        // returns false.
        return null;
    }

}
