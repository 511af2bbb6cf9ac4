/*
 * Drives the main menu through a scripted `Game`, which each test creates and disposes with
 * `using`. Tests send text commands such as click, press, wait, type and show, then check the
 * returned text, live scene objects or files in the save folder. The show output is a series of
 * "Name: value" lines, and `Column` pulls out one name's values. The tests cover the level lists,
 * starting preset and custom levels, key rebinding, the sound toggle, the exit panel, the banner
 * and the save triggered by the A key.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Keeps every line that starts with the name followed by ": ", and returns the rest of each
    /// line trimmed, in order. For example, "GivenGold: 300" gives "300". A name that is not shown
    /// gives an empty array, so the lengths summed at the star check count how many star lines
    /// appear.
    /// </summary>
    static string[] Column(string shown, string name) => shown.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2).Trim()).ToArray();

    [Fact]
    public void LevelLists_SplitPresetsBySize_ShowSavedStarsAndSlideInAndOut()
    {
        // A fresh GUID folder under the temp path gives this test its own save data, apart from
        // other runs.
        string folder = Path.Combine(Path.GetTempPath(), "maze-tests", System.Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        // Seeds the save with the shipped LevelData.json, changing only the 8 by 8 preset's
        // AchievedStar from 0 to 2. The match is literal, so if the JSON's spacing or field order
        // differs, nothing is replaced and the star asserts below fail.
        File.WriteAllText(Path.Combine(folder, "LevelData.json"), File.ReadAllText("LevelData.json").Replace("\"row\":8,\"column\":8,\"TotalGivenGold\":400,\"TotalGivenTime\":90,\"NumberOfQuest\":3,\"AchievedStar\":0", "\"row\":8,\"column\":8,\"TotalGivenGold\":400,\"TotalGivenTime\":90,\"NumberOfQuest\":3,\"AchievedStar\":2"));
        using Game game = new Game(saveFolder: folder);

        // The one-second wait lets the list finish sliding in before it is read.
        string shown = game.Run("click Intermediate", "wait 1", "show");
        Assert.Equal(new[] { "5 & 5", "8 & 8", "10 & 12", "15 & 15" }, Column(shown, "RowAndColumn"));
        Assert.Equal(new[] { "300", "400", "500", "600" }, Column(shown, "GivenGold"));
        Assert.Equal(new[] { "2/2", "3/3", "4/4", "5/5" }, Column(shown, "GivenQuest"));
        Assert.Equal(new[] { "60", "90", "120", "180" }, Column(shown, "GivenTime"));
        // Both golden star columns together must hold two entries, matching the two stars saved
        // for one level.
        Assert.Equal(2, Column(shown, "GoldenStar1").Length + Column(shown, "GoldenStar2").Length);
        // The total is the saved stars over three stars for each of the four levels: 2 of 12. The
        // two Advanced levels later give 0 of 6.
        Assert.Equal(new[] { "2/12" }, Column(shown, "TotalStars"));
        Assert.Contains("LevelSelectionMenu: (0.00, 0.00, 0.00)", game.Run("pos LevelSelectionMenu"));

        // The list position is read after Back and a one-second wait, but before Advanced is
        // clicked. That is what lets the next assert see the slid-out spot at y -1000.
        shown = game.Run("click LevelsBack", "wait 1", "pos LevelSelectionMenu", "click Advanced", "show");
        Assert.Contains("LevelSelectionMenu: (0.00, -1000.00, 0.00)", shown);
        Assert.Equal(new[] { "18 & 18", "20 & 23" }, Column(shown, "RowAndColumn"));
        Assert.Equal(new[] { "0/6" }, Column(shown, "TotalStars"));
    }

    [Fact]
    public void PresetLevelButton_LoadsGameplayWithThatLevelsData()
    {
        using Game game = new Game();
        // "LevelButton(Clone) 2" is the second cloned level button, the 8 by 8 preset. Its 90
        // seconds show as 01:30, with 400 gold and 3 quests.
        string shown = game.Run("click Intermediate", "click LevelButton(Clone) 2", "show");

        // Build index 1 is the gameplay scene, index 0 the menu.
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("Gold: 400", shown);
        Assert.Contains("TimeLeft: 01:30", shown);
        Assert.Contains("QuestCount: 0/3", shown);
        Assert.Equal(8, GameManager.instance.maze.row);
        Assert.Equal(3, GameObject.FindObjectOfType<QuestCreator>().Quests.Count);
        // Escape returns to the menu, so Advanced can be opened. Its first button starts an 18-row
        // level in Advanced mode.
        game.Run("press Escape", "click Advanced", "click LevelButton(Clone) 1");
        Assert.Equal((18, Mode.Advanced), (GameManager.instance.maze.row, SceneController.instance.mode));
    }

    [Fact]
    public void CustomLevel_StopsAtItsBoundsAndPlaysTheTypedData()
    {
        using Game game = new Game();
        game.Run("click Custom");
        // Overshoots every custom control on purpose: 7 rows down, 14 columns up and 42 quests up.
        // The shown values must stop at the bounds checked next.
        game.Run(Enumerable.Repeat("click RowsDown", 7).Concat(Enumerable.Repeat("click ColumnsUp", 14)).Concat(Enumerable.Repeat("click QuestsUp", 42)).ToArray());
        string shown = game.Run("show");
        Assert.Equal(new[] { "4" }, Column(shown, "CustomRows"));
        Assert.Equal(new[] { "23" }, Column(shown, "CustomColumns"));
        Assert.Equal(new[] { "51" }, Column(shown, "CustomQuests"));
        // 52 steps down from 51 go one past zero, and quests must stay at 0. One ColumnsDown takes
        // columns from 23 to 22, which is seen in the maze size after Play.
        game.Run(Enumerable.Repeat("click QuestsDown", 52).Append("click ColumnsDown").ToArray());
        Assert.Equal(new[] { "0" }, Column(game.Run("show"), "CustomQuests"));

        // The typed gold and time go straight into play. 65 seconds shows as 01:05.
        shown = game.Run("type CustomGold 777", "type CustomTime 65", "click Play", "show");
        Assert.Contains("Gold: 777", shown);
        Assert.Contains("TimeLeft: 01:05", shown);
        Assert.Equal((4, 22), (GameManager.instance.maze.row, GameManager.instance.maze.column));
        Assert.Equal(Mode.Custom, GameObject.FindObjectOfType<SceneController>().mode);
    }

    [Fact]
    public void Controls_RebindRelabelsAndSavedKeysMoveThePlayer()
    {
        using Game game = new Game();
        string shown = game.Run("click Controls", "click Forward", "press I", "show");
        Assert.Equal(new[] { "I" }, Column(shown, "ForwardKey"));
        Assert.Equal("W", PlayerPrefs.GetString("Forward"));

        game.Run("click SaveKeys");
        // Saving writes the binding into PlayerPrefs.json in the save folder.
        Assert.Contains("\"Forward\":\"I\"", File.ReadAllText(Path.Combine(game.SaveFolder, "PlayerPrefs.json")));
        game.Run("click ControlsBack");
        game.PlayPreset();
        game.Run("click Finish");
        float z = Game.Player.transform.position.z;
        game.Run("hold I", "wait 0.5", "release I");
        Assert.Equal(z + 1f, Game.Player.transform.position.z, 1);
    }

    [Fact]
    public void SoundButton_SwitchesAllSoundAndTheChoiceIsKeptAcrossRuns()
    {
        using Game game = new Game();
        // Sound starts on, shown by the menu music line in the startup output.
        Assert.Contains("[sound] menu", game.Output);
        game.Run("click Sound");
        Assert.DoesNotContain("[sound]", game.Run("click Intermediate"));

        // The restart reuses the same save folder, so the muted choice has to come back from
        // stored prefs.
        game.Restart();
        Assert.DoesNotContain("[sound]", game.Run("click Intermediate"));
        Assert.Contains("[sound] menu", game.Run("click LevelsBack", "click Sound"));
        Assert.Contains("[sound] buttonClick", game.Run("click Intermediate"));
        // Turning sound back on stores 1 under IsSoundPlaying.
        Assert.Equal(1, PlayerPrefs.GetInt("IsSoundPlaying"));
    }

    [Fact]
    public void Escape_OpensExitPanel_NoClosesIt_YesQuits()
    {
        using Game game = new Game();
        // A second Escape leaves the exit panel open instead of toggling it off.
        Assert.Contains("ExitQuestion", game.Run("press Escape", "press Escape", "show"));
        Assert.DoesNotContain("ExitQuestion", game.Run("click No", "show"));

        game.Run("press Escape", "click Yes");
        // The Yes button is checked through `Engine.QuitRequested`.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Banner_IsRequestedWhenTheMenuStarts()
    {
        using Game game = new Game();
        Assert.Contains("[ads] banner loaded", game.Output);
    }

    [Fact]
    public void AKey_WritesTheLevelDataToTheSaveFolder()
    {
        using Game game = new Game();
        game.Run("press A");
        string saved = File.ReadAllText(Path.Combine(game.SaveFolder, "LevelData.json"));
        // Six entries are written: the four Intermediate and two Advanced levels seen in the
        // lists.
        Assert.Equal(6, JsonUtility.FromJson<LevelDataList>(saved).LevelData.Count);
    }
}
