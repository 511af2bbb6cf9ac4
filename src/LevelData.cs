/*
 * One level's settings and earned stars, as stored in the level JSON.
 */
using UnityEngine;

[System.Serializable]
public class LevelData {
    public int ID;
    public int row;
    public int column;
    public int TotalGivenGold;
    public int TotalGivenTime;
    public int NumberOfQuest;
    public int AchievedStar;
}
