using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PresetLevelButton_LoadsGameplayWithThatLevelsData()
    {
        using Game game = new Game();
        string shown = game.Run("click Intermediate", "click LevelButton(Clone) 2", "show");

        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Gold: 400", shown);
        Assert.Contains("TimeLeft: 01:30", shown);
        Assert.Contains("QuestCount: 0/3", shown);
        Assert.Equal(8, GameManager.instance.maze.row);
        Assert.Equal(3, GameObject.FindObjectOfType<QuestCreator>().Quests.Count);
    }
}
