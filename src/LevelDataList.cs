/*
 * Wraps the level list in an object, because JsonUtility cannot serialize a bare List.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class LevelDataList
{
    public List<LevelData> LevelData = new List<LevelData>();

    public void NewLevelDataList(List<LevelData> list) {
        LevelData = new List<LevelData>(list);
    }
}
