/*
 * Serializable data for a shop item: identity, text, price, consumability, icon and ability.
 */
using UnityEngine;

[System.Serializable]
public class Item
{
    public string name;
    public int item_ID;
    public string description;
    public float price;
    public bool IsConsumable;

    public Sprite icon;

    public Ability ability;

}
