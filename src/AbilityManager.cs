/*
 * Connects purchased items to on-screen skill buttons and spawns one copy of each item's ability
 * under this object. SetupButtons instantiates whatever SetupAbilities has put in Abilities, so
 * that call comes first. SetupButtons pairs the i-th child of AbilityButtonGroup with the i-th
 * item and ability. A click runs the ability's Activate, then AmountCheck spends one charge of a
 * consumable. Update lets keys stored in PlayerPrefs press the first four buttons while
 * canCastSkill is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class AbilityManager : MonoBehaviour
{
    public List<Ability> Abilities = new List<Ability>();
    public List<GameObject> Buttons = new List<GameObject>();
    public List<PurchasedItem> Items = new List<PurchasedItem>();
    public GameObject AbilityButtonGroup;
    public static AbilityManager instance;

    public bool canCastSkill;
    public GameObject Player;
    public AudioManager AudioManager;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        canCastSkill = false;
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    public void SetupButtons()
    {
        foreach (Transform child in AbilityButtonGroup.transform)
        {
            Buttons.Add(child.gameObject);
        }
        // Needs at least as many button children as there are items, or the indexing throws.
        for (int i = 0; i < Items.Count; i++)
        {
            Buttons[i].GetComponent<AbilityButton>().amount = Items[i].Amount;
            Buttons[i].GetComponent<AbilityButton>().image.sprite = Items[i].ItemIcon.sprite;
            Buttons[i].GetComponent<AbilityButton>().IsConsumable = Items[i].IsConsumable;
            Buttons[i].GetComponent<AbilityButton>().SetupUI();
        }
        for (int i = 0; i < Abilities.Count; i++)
        {
            GameObject AbilityInstance = Instantiate(Abilities[i].gameObject, transform.position, Quaternion.identity);
            AbilityInstance.name = Abilities[i].name;
            AbilityInstance.transform.SetParent(gameObject.transform);
            AbilityInstance.GetComponent<Ability>().SetTarget(Player);
            AbilityInstance.GetComponent<Ability>().AudioManager = AudioManager;
            Buttons[i].GetComponent<Button>().onClick.AddListener(AbilityInstance.GetComponent<Ability>().Activate);
            // Copied into locals so the lambda captures this iteration's button and ability rather
            // than the shared loop variable.
            AbilityButton tempButton = Buttons[i].GetComponent<AbilityButton>();
            Ability tempAbi = AbilityInstance.GetComponent<Ability>();
            Buttons[i].GetComponent<Button>().onClick.AddListener(() => AmountCheck(tempButton, tempAbi));
        }
    }

    public void AmountCheck(AbilityButton abilityButton, Ability ability)
    {
        // Example: a consumable with amount 1 is clicked, so Activate casts and amount drops to 0.
        // Activate is then unhooked, so later clicks only rerun this check.
        if (abilityButton.IsConsumable)
        {
            if (abilityButton.amount > 0)
            {
                abilityButton.amount--;
                abilityButton.SetupUI();
            }
            if (abilityButton.amount == 0)
            {
                RemoveListener(abilityButton, ability);
            }
        }
    }
    public void RemoveListener(AbilityButton abilityButton, Ability ability)
    {
        // Only Activate is removed; the AmountCheck lambda stays attached to the button.
        abilityButton.gameObject.GetComponent<Button>().onClick.RemoveListener(ability.Activate);
    }
    public void SetupAbilities()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Abilities.Add(Items[i].ability);
        }
    }
    public bool CallSkill(string name)
    {
        // Reads a KeyCode name stored in PlayerPrefs under the binding, such as Skill1, and a name
        // Enum.Parse can't match throws. The key is parsed even while canCastSkill is false.
        return Input.GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(name))) && canCastSkill;
    }
    // Update is called once per frame
    void Update()
    {
        // The else-if chain presses at most one button per frame, favouring lower slot numbers.
        if (CallSkill("Skill1"))
        {
            Buttons[0].GetComponent<Button>().onClick.Invoke();
        }
        else if (CallSkill("Skill2"))
        {
            Buttons[1].GetComponent<Button>().onClick.Invoke();
        }
        else if (CallSkill("Skill3"))
        {
            Buttons[2].GetComponent<Button>().onClick.Invoke();
        }
        else if (CallSkill("Skill4"))
        {
            Buttons[3].GetComponent<Button>().onClick.Invoke();
        }
    }
}
