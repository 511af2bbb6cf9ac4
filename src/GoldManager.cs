/*
 * Holds the player's gold as a float and shows it in a Text label, as a singleton reached through
 * instance. EnoughGold is the check and raises OnNotEnoughGold when it fails. BuyItem and SellItem
 * change the total without checking it, so callers run EnoughGold first.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldManager : MonoBehaviour
{
    public static GoldManager instance;
    public float TotalGold = 0.0f;
    public Text TotalGoldUI;
    public delegate void NotEnoughGoldEvent();
    public event NotEnoughGoldEvent OnNotEnoughGold;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    void Start()
    {
        TotalGoldUI.text = TotalGold.ToString();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public bool EnoughGold(float price)
    {
        // A price equal to the total is affordable; for example, 50 against 50 returns true.
        if(price <= TotalGold)
        {
            Debug.Log("Enough Money");
            return true;
        }
        else
        {
            Debug.Log("Not Enough Money");
            if(OnNotEnoughGold!=null)
            OnNotEnoughGold();
        }
        return false;

    }
    public void BuyItem(float price)
    {
        // No lower bound is applied here; the caller's EnoughGold check is what keeps the total
        // from going negative.
        TotalGold -= price;
        TotalGoldUI.text = TotalGold.ToString();
    }

    public void SellItem(float price)
    {
        TotalGold += price;
        TotalGoldUI.text = TotalGold.ToString();
    }


}
