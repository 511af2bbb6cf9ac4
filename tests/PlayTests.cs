/*
 * Checks gameplay on custom and preset levels, using both live scene objects and the show text.
 * The helpers read an object's position by name, the floor tile positions in
 * `GameManager.instance.Coordinates` order, and the seconds left from `Timer.instance`.
 * `PlayCustom` and `PlayPreset` leave the level in the shop state, where the player cannot move
 * yet. Most tests therefore click Finish before moving. `CollectAllQuests` teleports onto each
 * quest and waits briefly so each pickup registers.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests
{
    static Vector3 Position(string name) => Game.Named(name).transform.position;
    /// <summary>
    /// Tile positions in `Coordinates` order. The fog check compares them in that same order.
    /// </summary>
    static Vector3[] Floors => GameManager.instance.Coordinates.Select(c => c.Floor.transform.position).ToArray();
    /// <summary>
    /// This property hides `UnityEngine.Time` inside the class, which is why the restart test
    /// spells that type out in full.
    /// </summary>
    static float Time => Timer.instance.TotalTimeInSecond;

    static void CollectAllQuests(Game game)
    {
        // `ToList` copies the quests before the loop, because collecting them changes the scene
        // while the loop runs.
        foreach (GameObject quest in GameObject.FindObjectOfType<QuestCreator>().Quests.ToList())
        {
            Game.Teleport(quest.transform.position);
            game.Run("wait 0.02");
        }
        // A last short wait lets the final pickup and any end-of-level handling run before the
        // caller reads results.
        game.Run("wait 0.02");
    }

    [Fact]
    public void LevelSetup_PutsThePlayerFogAndDistinctQuestsOnTheTilesAndShowsTheLabels()
    {
        using Game game = new Game();
        // 6 rows by 7 columns gives the 42 tiles counted below. 75 seconds shows as 01:15.
        game.PlayCustom(6, 7, 5, gold: 321, time: 75);
        string shown = game.Run("show");

        Vector3[] floors = Floors;
        Assert.Equal(42, floors.Length);
        // The player stands 0.05 above a tile. Each fog piece sits 1.05 above its tile, in the
        // same order as the tiles.
        Assert.Contains(Game.Player.transform.position - new Vector3(0, 0.05f, 0), floors);
        Assert.Equal(floors.Select(f => (f + new Vector3(0, 1.05f, 0)).ToString()), GameManager.instance.fogOfWar.Fog.Select(f => f.transform.position.ToString()));
        // Quests also sit 0.05 above tiles. `Distinct` checks that no two quests share a tile.
        Vector3[] quests = GameObject.FindObjectOfType<QuestCreator>().Quests.Select(q => q.transform.position - new Vector3(0, 0.05f, 0)).ToArray();
        Assert.Equal(5, quests.Distinct().Count());
        Assert.All(quests, q => Assert.Contains(q, floors));
        Assert.Contains("QuestCount: 0/5", shown);
        Assert.Contains("TimeLeft: 01:15", shown);
        Assert.Contains("Gold: 321", shown);
    }

    [Fact]
    public void Move_ByKeysOneAxisAtATime_WithTheWalkAndTheMinimapCameraFollowing()
    {
        using Game game = new Game();
        game.PlayCustom(6, 6, 1);
        Vector3 start = Game.Player.transform.position;
        // Holding keys before Finish must not move the player along x, because play has not
        // started.
        game.Run("hold D", "hold W", "wait 0.5", "release D", "release W");

        Assert.Equal(start.x, Game.Player.transform.position.x);
        // After Finish, holding D and W together moves only along x, about 1.08 units in half a
        // second, and z stays put. Releasing D then lets W move z about 1.04.
        game.Run("click Finish", "hold D", "hold W", "wait 0.5");
        Assert.Equal(start.x + 1.08f, Game.Player.transform.position.x, 2);
        Assert.Equal(start.z, Game.Player.transform.position.z, 2);
        // The minimap camera follows the player's x to within 0.05.
        Assert.Equal(Game.Player.transform.position.x, Position("MinimapCamera").x, 0.05);
        Assert.Equal("Walking", Game.Player.transform.GetChild(0).GetComponent<Animator>().state);
        game.Run("release D", "wait 0.5", "release W");
        Assert.Equal(start.z + 1.04f, Game.Player.transform.position.z, 1);
        Assert.Equal("Idle", Game.Player.transform.GetChild(0).GetComponent<Animator>().state);
    }

    [Fact]
    public void Move_ByTheJoystickOnAHandheld_AlongItsDominantAxis()
    {
        using Game game = new Game(handheld: true);
        game.PlayCustom(6, 6, 1);
        game.Run("click Finish");
        Vector3 start = Game.Player.transform.position;
        // The stick at (-0.9, 0.3) is mostly x, so the player moves only along minus x and z is
        // unchanged.
        game.Run("stick CharacterJoystick -0.9 0.3", "wait 0.5");
        Assert.Equal(start.x - 1.04f, Game.Player.transform.position.x, 2);
        Assert.Equal(start.z, Game.Player.transform.position.z);
    }

    [Fact]
    public void Fog_HidesNearThePlayerAndComesBackAfterThePlayerLeaves()
    {
        using Game game = new Game();
        game.PlayCustom(8, 8, 1);
        // The fog piece nearest the player starts hidden while others stay active. It reappears
        // once the player is teleported 20 units away on x and z and two seconds pass.
        GameObject near = GameManager.instance.fogOfWar.Fog.OrderBy(f => Vector3.Distance(f.transform.position, Game.Player.transform.position)).First();
        Assert.False(near.activeSelf);
        Assert.Contains(GameManager.instance.fogOfWar.Fog, f => f.activeSelf);

        game.Run("click Finish");
        Game.Teleport(Game.Player.transform.position + new Vector3(20, 0, 20));
        game.Run("wait 2");
        Assert.True(near.activeSelf);
    }

    [Fact]
    public void Quests_AreCollectedWithinReach_WithASoundAndTheCount()
    {
        using Game game = new Game();
        game.PlayCustom(8, 8, 3);
        game.Run("click Finish");
        GameObject quest = GameObject.FindObjectOfType<QuestCreator>().Quests[0];
        // A quest 0.3 away is not collected but one 0.15 away is, so the pickup reach lies between
        // those distances.
        Game.Teleport(quest.transform.position + new Vector3(0.3f, 0, 0));
        game.Run("wait 0.1");
        Assert.True(quest);

        Game.Teleport(quest.transform.position + new Vector3(0.15f, 0, 0));
        string shown = game.Run("wait 0.02", "show");
        Assert.False(quest);
        Assert.Contains("[sound] characterCompleteMission", shown);
        Assert.Contains("QuestCount: 1/3", shown);
    }

    [Fact]
    public void Map_PansWhileStandingStill_WithinTheBoundsByJoystick_CentresAndCloses()
    {
        using Game game = new Game(handheld: true);
        game.PlayCustom(6, 6, 1);
        // Opening the map switches the minimap camera's target texture to EntireMap.
        game.Run("click Finish", "click OpenMap");
        Vector3 start = Position("MinimapCamera");
        Assert.Equal("EntireMap", Game.Named("MinimapCamera").GetComponent<Camera>().targetTexture.name);

        // 0.18 seconds of UpArrow pans the map camera about 2 units along z.
        game.Run("hold UpArrow", "wait 0.18", "release UpArrow");
        Assert.Equal(start.z + 2, Position("MinimapCamera").z, 1);
        // Three seconds of full-right stick stops between x 7 and 7.2, the pan bound for this 6 by
        // 6 maze. Keypad0 then recentres x and z.
        game.Run("stick MapJoystick 1 0", "wait 3", "stick MapJoystick 0 0");
        Assert.InRange(Position("MinimapCamera").x, 7, 7.2f);
        game.Run("press Keypad0");
        Assert.Equal((start.x, start.z), (Position("MinimapCamera").x, Position("MinimapCamera").z));

        // Even after a further pan, closing the map restores the exact start position and the
        // Minimap texture.
        game.Run("press RightArrow", "click CloseMap");
        Assert.Equal(start, Position("MinimapCamera"));
        Assert.Equal("Minimap", Game.Named("MinimapCamera").GetComponent<Camera>().targetTexture.name);
    }

    [Fact]
    public void Pause_ByKeyOrButton_StopsTheClockAndPlayUntilResume()
    {
        using Game game = new Game();
        game.PlayCustom(6, 6, 1);
        // A bomb is bought before Finish, then P pauses play.
        game.Run("click BuyBomb", "click Finish", "press P");
        float time = Time;
        Vector3 position = Game.Player.transform.position;
        // While paused, holding D, pressing Keypad1 and waiting a second change neither the clock,
        // the position nor the bomb count of 1.
        Assert.Contains("Result: Paused", game.Run("hold D", "press Keypad1", "wait 1", "show"));
        Assert.Equal((time, position), (Time, Game.Player.transform.position));
        Assert.Equal(1, Game.Named("Ability1").GetComponent<AbilityButton>().amount);

        // PanelButton resumes with D still held. The player passes one unit on x and the clock
        // loses about 1.02 seconds.
        game.Run("click PanelButton", "wait 1");
        Assert.True(Game.Player.transform.position.x > position.x + 1);
        Assert.Equal(time - 1.02f, Time, 1);
        // PauseButton pauses again, so the clock holds and NotificationPanel is shown.
        game.Run("click PauseButton", "wait 1");
        Assert.Equal(time - 1.02f, Time, 1);
        Assert.True(Game.Named("NotificationPanel").activeSelf);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(25, 2)]
    [InlineData(42, 1)]
    public void Win_GivesStarsByTheTimeLeft(int wait, int stars)
    {
        using Game game = new Game();
        game.PlayPreset(1);
        game.Run("click Finish", "wait " + wait);
        CollectAllQuests(game);

        string shown = game.Run("show");
        Assert.Contains("Result: You Win!", shown);
        Assert.Equal(stars, shown.Split('\n').Count(l => l.StartsWith("ResultStar")));
        Assert.Equal(stars, JsonUtility.FromJson<LevelDataList>(File.ReadAllText(Path.Combine(game.SaveFolder, "LevelData.json"))).LevelData[0].AchievedStar);
    }

    [Fact]
    public void Win_KeepsAPresetLevelsBestStarsForTheLevelList_AndACustomLevelStoresNone()
    {
        using Game game = new Game();
        game.PlayPreset(1);
        game.Run("click Finish", "wait 25");
        CollectAllQuests(game);
        // The replay waits 42 seconds, worth 1 star, yet the list still totals 2 of 12. That shows
        // the best result is kept.
        game.Run("click PanelButton", "click Finish", "wait 42");
        CollectAllQuests(game);
        game.Run("click Menu");

        string shown = game.Run("click Intermediate", "show");
        Assert.Contains("TotalStars: 2/12", shown);
        Assert.Equal(2, shown.Split('\n').Count(l => l.StartsWith("GoldenStar")));
        game.Run("click LevelsBack", "wait 1");
        // Winning a custom level afterwards leaves the preset totals unchanged.
        game.PlayCustom(5, 5, 2, time: 60);
        game.Run("click Finish");
        CollectAllQuests(game);
        game.Run("click Menu");
        Assert.Contains("TotalStars: 2/12", game.Run("click Intermediate", "show"));
    }

    [Fact]
    public void Lose_WhenTheClockRunsOut_EndsPlay()
    {
        using Game game = new Game();
        game.PlayCustom(6, 6, 2, time: 2);
        // With 2 seconds given, 2.1 seconds of waiting ends play. The clock shows 00:00 and held
        // keys no longer move the player.
        string shown = game.Run("click Finish", "wait 2.1", "show");

        Assert.Contains("Result: Game Over!", shown);
        Assert.Contains("[sound] loseSound", shown);
        Assert.Contains("TimeLeft: 00:00", shown);
        Vector3 position = Game.Player.transform.position;
        game.Run("hold D", "wait 0.5");
        Assert.Equal(position, Game.Player.transform.position);
    }

    [Fact]
    public void Restart_ReloadsTheSameLevel_AndMenuButtonOrEscapeGoBack()
    {
        using Game game = new Game();
        game.PlayCustom(7, 9, 3, gold: 640, time: 2);
        // PanelButton on the loss panel reloads the same level with its original 640 gold and 2
        // seconds, back in the shop state.
        string shown = game.Run("click Finish", "wait 2.1", "click PanelButton", "show");
        Assert.Contains("Gold: 640", shown);
        Assert.Contains("TimeLeft: 00:02", shown);
        Assert.Equal((7, 9, GameState.ItemPurchasingState), (GameManager.instance.maze.row, GameManager.instance.maze.column, GameManager.instance.state));

        // Leaving through Menu from a pause returns to scene 0 with `timeScale` back at 1.
        game.Run("click PauseButton", "click Menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        game.PlayPreset(1);
        // Escape during a preset level also returns to the menu scene.
        game.Run("press Escape");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
