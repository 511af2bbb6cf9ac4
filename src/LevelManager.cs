/*
 * At Awake, loads the level list from LevelData.json in the persistent data folder and appends
 * every entry to DataList. If that file does not exist, it reads the bundled textAsset instead.
 * SaveIntoJson writes DataList back to the same file, and pressing A triggers it. The first
 * instance becomes the static instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    [SerializeField] public TextAsset textAsset;              // Default level data JSON file
    public LevelDataList Data = new LevelDataList();
    public List<LevelData> DataList = new List<LevelData>();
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

        LoadFromJson();
    }
    public void LoadFromJson()
    {
        // A saved file takes precedence over textAsset, so once a save exists the bundled defaults
        // are no longer read.
        string level = File.Exists(Application.persistentDataPath + "/LevelData.json")? File.ReadAllText(Application.persistentDataPath + "/LevelData.json") : textAsset.text;
            
        if (level != null)
        {
            
            Data = JsonUtility.FromJson<LevelDataList>(level);
            foreach (LevelData lvData in Data.LevelData)
            {
                DataList.Add(lvData);
            }
        }
        else
        {
            Debug.Log("Asset is null");
        }
    }

    public void SaveIntoJson()
    {
        LevelDataList list = new LevelDataList();
        list.NewLevelDataList(DataList);
        string data = JsonUtility.ToJson(list);

        File.WriteAllText(Application.persistentDataPath + "/LevelData.json", data);

        Debug.Log(Application.persistentDataPath + "/LevelData.json");
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            SaveIntoJson();
        }
    }
}
