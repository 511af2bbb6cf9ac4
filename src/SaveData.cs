/*
 * Writes the given level list to LevelData.json in the persistent data folder, wrapped in
 * LevelDataList, replacing any existing file.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
public class SaveData : MonoBehaviour
{
    public void SaveIntoJson(List<LevelData> DataList) {
        LevelDataList list = new LevelDataList();
        list.NewLevelDataList(DataList);
        string data = JsonUtility.ToJson(list);

        File.WriteAllText(Application.persistentDataPath + "/LevelData.json", data);
    }
}
