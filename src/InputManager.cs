/*
 * Keeps a KeyCode for each action name in a dictionary, loaded from PlayerPrefs with built-in
 * defaults, and shows each binding on a Text label. To rebind, ChangeKey stores the button object
 * being changed, and the next key event that OnGUI sees becomes its new key. SaveKey writes every
 * binding back to PlayerPrefs under the action name, where GameManager later reads the pause key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InputManager : MonoBehaviour
{
    [Header("Text")]
    public Text Forward;
    public Text Backward;
    public Text Left;
    public Text Right;
    public Text Skill1;
    public Text Skill2;
    public Text Skill3;
    public Text Skill4;
    public Text Pause;
    public Text CameraUp;
    public Text CameraDown;
    public Text CameraLeft;
    public Text CameraRight;
    public Text CamToPlayer;

    public GameObject currentKey;
    /// <summary>
    /// Keys are action names such as "Forward"; a rebinding button's GameObject name must match one
    /// of them.
    /// </summary>
    public Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>();
    
    void Awake()
    {
        //Add key input here 
        keys.Add(key: "Forward", value: AddKey("Forward", "W"));
        keys.Add(key: "Backward", value: AddKey("Backward", "S"));
        keys.Add(key: "Left", value: AddKey("Left", "A"));
        keys.Add(key: "Right", value: AddKey("Right", "D"));
        keys.Add(key: "Skill1", value: AddKey("Skill1", "Keypad1"));
        keys.Add(key: "Skill2", value: AddKey("Skill2", "Keypad2"));
        keys.Add(key: "Skill3", value: AddKey("Skill3", "Keypad3"));
        keys.Add(key: "Skill4", value: AddKey("Skill4", "Keypad4"));
        keys.Add(key: "Pause", value: AddKey("Pause", "P"));
        keys.Add(key: "CameraUp", value: AddKey("CameraUp", "UpArrow"));
        keys.Add(key: "CameraDown", value: AddKey("CameraDown", "DownArrow"));
        keys.Add(key: "CameraRight", value: AddKey("CameraRight", "RightArrow"));
        keys.Add(key: "CameraLeft", value: AddKey("CameraLeft", "LeftArrow"));
        keys.Add(key: "MoveCameraToPlayerPosition", value: AddKey("MoveCameraToPlayerPosition", "Keypad0"));

        // KeyCode.ToString gives the enum name, so the labels show text such as "Keypad1" or
        // "UpArrow".
        Forward.text = keys["Forward"].ToString();
        Backward.text = keys["Backward"].ToString();
        Left.text = keys["Left"].ToString();
        Right.text = keys["Right"].ToString();
        Skill1.text = keys["Skill1"].ToString();
        Skill2.text = keys["Skill2"].ToString();
        Skill3.text = keys["Skill3"].ToString();
        Skill4.text = keys["Skill4"].ToString();
        Pause.text = keys["Pause"].ToString();
        CameraUp.text = keys["CameraUp"].ToString();
        CameraDown.text = keys["CameraDown"].ToString();
        CameraLeft.text = keys["CameraLeft"].ToString();
        CameraRight.text = keys["CameraRight"].ToString();
        CamToPlayer.text = keys["MoveCameraToPlayerPosition"].ToString();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnGUI()
    {
        if(currentKey!=null)
        {
            // OnGUI can run several times in a frame; the binding is taken from the first key
            // event, and currentKey is then cleared.
            Event e = Event.current;
            if (e.isKey)
            {
                // The indexer overwrites an existing action; if the object name matches no action,
                // it adds a new entry instead.
                keys[currentKey.name] = e.keyCode;
                Debug.Log(keys[currentKey.name].ToString() + " " + currentKey.name);
                currentKey.transform.GetChild(0).GetComponent<Text>().text = e.keyCode.ToString();
                currentKey = null;
            }
        }
    }
    public void SaveKey()
    {
        foreach(var i in keys)
        {
            // Each binding is stored as its enum name, which AddKey and GameManager turn back into
            // a key with Enum.Parse.
            PlayerPrefs.SetString(i.Key,i.Value.ToString());
            Debug.Log(i.Key + "PLayP " + PlayerPrefs.GetString(i.Key));
        }
        PlayerPrefs.Save();
    }
    public void ChangeKey(GameObject key)
    {
        currentKey = key;
    }

    /// <summary>
    /// Returns the saved key for an action if there is one; otherwise it stores the default name
    /// first and parses that, so both paths return what PlayerPrefs now holds.
    /// </summary>
    public KeyCode AddKey(string key, string value)
    {
        if(PlayerPrefs.HasKey(key))
        {
            Debug.Log(key);
            return (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(key));
        }

        PlayerPrefs.SetString(key, value);

        return (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString(key));
    }

    public bool MoveForward()
    {
        // GetKey is true on every frame the key is held, not only on the frame it is pressed.
        return Input.GetKey(keys["Forward"]);
    }
    public bool MoveBackward()
    {
        return Input.GetKey(keys["Backward"]);
    }

    public bool MoveLeft()
    {
        return Input.GetKey(keys["Left"]);
    }

    public bool MoveRight()
    {
        return Input.GetKey(keys["Right"]);
    }

}
