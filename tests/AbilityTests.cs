/*
 * Checks each shop ability in a small custom level by running typed commands and reading the
 * printed log, scene objects and component fields. Play buys the listed items in order, finishes
 * the shop and parks the player on the first tile. Each test then casts with "click Ability1" or
 * "press Keypad1", waits fixed times and asserts on sounds, lights, walls, timers and counts.
 * Positions are compared with Tile, which lifts a floor tile 0.05 above its floor.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AbilityTests
{
    /// <summary>A custom level with the items bought in order, the shop finished and the player on cell 0,0.</summary>
    static Game Play(int quests, params string[] items)
    {
        Game game = new Game();
        game.PlayCustom(6, 6, quests, gold: 5000);
        game.Run(items.Select(i => "click Buy" + i).Append("click Finish").ToArray());
        // The short wait after the teleport lets the game settle on that tile before a test casts
        // anything.
        Game.Teleport(Tile(0));
        game.Run("wait 0.04");
        return game;
    }

    static Vector3 Tile(int i) => GameManager.instance.Coordinates[i].Floor.transform.position + new Vector3(0, 0.05f, 0);
    static GameObject[] Named(string name) => Engine.SceneObjects.Where(g => g.name == name).ToArray();
    /// <summary>
    /// Reads the remaining count on the ability button whose name ends in the given number.
    /// </summary>
    static int Amount(int button) => Game.Named("Ability" + button).GetComponent<AbilityButton>().amount;

    [Fact]
    public void Bomb_DestroysTheWallsInItsRadiusButNoEdgeWall()
    {
        using Game game = Play(1, "Bomb");
        Vector3 bomb = Game.Player.transform.position + new Vector3(0, 0.2f, 0);
        // The test first requires at least one Wall and one Edge within 1.5 of the blast spot, so
        // the later checks cannot pass on an empty set.
        GameObject[] inReach = Physics.OverlapSphere(bomb, 1.5f).Select(c => c.gameObject).ToArray();
        Assert.Contains(inReach, g => g.tag == "Wall");
        Assert.Contains(inReach, g => g.tag == "Edge");

        string shown = game.Run("press Keypad1", "wait 0.04");
        // This relies on GameObject's bool conversion turning false once the object is destroyed.
        Assert.All(inReach.Where(g => g.tag == "Wall"), g => Assert.False(g));
        Assert.All(inReach.Where(g => g.tag == "Edge"), g => Assert.True(g));
        Assert.Contains("[sound] explosionSound", shown);
        Assert.Empty(Named("BombDrop(Clone)"));
    }

    [Fact]
    public void Lantern_PutsALightAtThePlayerThatKeepsTheFogAroundItClear()
    {
        using Game game = Play(1, "Lantern");
        Assert.Contains("[sound] lanternSound", game.Run("click Ability1"));
        Vector3 light = Named("Light(Clone)").Single().transform.position;
        Assert.Equal(Tile(0) + new Vector3(0, 0.2f, 0), light);

        // Tile 35 is the last of the 6×6 level's 36 tiles. Moving there takes the player away, so
        // fog 0 staying cleared must come from the light.
        Game.Teleport(Tile(35));
        game.Run("wait 2");
        GameObject fog = GameManager.instance.fogOfWar.Fog[0];
        Assert.False(fog.activeSelf);
        Assert.True(GameManager.instance.fogOfWar.Fog[17].activeSelf);
    }

    [Fact]
    public void RandomLight_LightsAFloorTileNotLitYet()
    {
        using Game game = Play(1, "RandomLight", "RandomLight");
        game.Run("press Keypad1", "press Keypad1");
        // Tile already adds 0.05, so taking 0.15 off a light's height brings it to the tile's
        // reference height. Vectors are compared as strings, which tolerates small float
        // differences in the last digits.
        Vector3[] lights = Named("Light(Clone)").Select(l => l.transform.position - new Vector3(0, 0.15f, 0)).ToArray();
        Vector3[] tiles = Enumerable.Range(0, 36).Select(Tile).ToArray();

        Assert.Equal(2, lights.Select(l => l.ToString()).Distinct().Count());
        Assert.All(lights, l => Assert.Contains(l.ToString(), tiles.Select(t => t.ToString())));
    }

    [Fact]
    public void QuestVision_LightsAQuestNotShownYet_AndSaysWhenAllAreShown()
    {
        using Game game = Play(1, "QuestVision", "QuestVision");
        Vector3 quest = GameObject.FindObjectOfType<QuestCreator>().Quests[0].transform.position;
        game.Run("click Ability1");
        Assert.Equal(quest, Named("Light(Clone)").Single().transform.position);

        // One quest and two uses: the second use finds no hidden quest, so it prints the message
        // and adds no second light.
        Assert.Contains("All Quest Found", game.Run("click Ability1"));
        Assert.Single(Named("Light(Clone)"));
    }

    [Fact]
    public void Portal_MovesThePlayerToTheOtherEndAfterStandingInItLongerThanItsDuration()
    {
        using Game game = Play(1, "Portal");
        game.Run("press Keypad1");
        GameObject[] gates = Named("PortalGate(Clone)");
        Assert.Equal(Tile(0), gates[0].transform.position);
        Assert.Contains(gates[1].transform.position.ToString(), Enumerable.Range(0, 36).Select(Tile).Select(t => t.ToString()));

        // A total of 0.9 s standing in the gate is not enough to trigger it, but 1.1 s is, so the
        // portal's duration lies between those two times.
        game.Run("wait 0.9");
        Assert.Equal(Tile(0), Game.Player.transform.position);
        Assert.Contains("[sound] teleportSound", game.Run("wait 0.2"));
        Assert.Equal(gates[1].transform.position, Game.Player.transform.position);
    }

    [Fact]
    public void Speed_MakesThePlayerFasterForItsDurationThenBack()
    {
        using Game game = Play(1, "Speed");
        CharacterMovement movement = Game.Player.GetComponent<CharacterMovement>();
        Assert.Contains("[sound] gainSpeedSound", game.Run("press Keypad1"));
        Assert.Equal(4, movement.speed);

        // With a speed of 4 at 4.9 s and 2 at 5.1 s, the boost lasts about 5 s and doubles the
        // base speed.
        game.Run("wait 4.9");
        Assert.Equal(4, movement.speed);
        game.Run("wait 0.2");
        Assert.Equal(2, movement.speed);
    }

    [Fact]
    public void Gamble_EitherTakesTimeOffOrCollectsAQuest()
    {
        using Game game = Play(8, "Gamble");
        QuestCreator quests = GameObject.FindObjectOfType<QuestCreator>();
        int lost = 0, won = 0;
        // Game seeds Random with 7, so the six outcomes repeat on every run.
        for (int i = 0; i < 6; i++)
        {
            (float time, int left) = (Timer.instance.TotalTimeInSecond, quests.Quests.Count);
            game.Run("click Ability1");
            if (left - quests.Quests.Count == 1)
            {
                won++;
                // Both branches also lose the same 0.02 s, so a loss costs 20 s. For example, a
                // timer at 100 reads 99.98 after a win and 79.98 after a loss.
                Assert.Equal(time - 0.02f, Timer.instance.TotalTimeInSecond, 2);
            }
            else
            {
                lost++;
                Assert.Equal(time - 20.02f, Timer.instance.TotalTimeInSecond, 2);
            }
        }
        Assert.True(won > 0 && lost > 0);
        // After six uses of a single Gamble, the count still reads 1.
        Assert.Equal(1, Amount(1));
    }

    [Fact]
    public void Consumable_CountDropsWithEachUseAndAtZeroTheButtonStops()
    {
        using Game game = Play(1, "Bomb", "Bomb");
        game.Run("click Ability1");
        Assert.Equal(1, Amount(1));
        Assert.Contains("[sound] explosionSound", game.Run("press Keypad1", "wait 0.02"));
        Assert.Equal(0, Amount(1));

        // At zero, neither the button nor the key casts, and the count does not go below 0.
        Assert.DoesNotContain("explosionSound", game.Run("click Ability1", "press Keypad1", "wait 0.02"));
        Assert.Equal(0, Amount(1));
    }

    [Fact]
    public void SkillKeys_CastNothingBeforeFinishOrAfterTheEnd()
    {
        using Game game = new Game();
        // A time of 1 lets the later 1.1 s wait run past the end of the level.
        game.PlayCustom(6, 6, 1, gold: 5000, time: 1);
        Assert.DoesNotContain("explosionSound", game.Run("click BuyBomb", "press Keypad1", "wait 0.02"));

        game.Run("click Finish", "wait 1.1");
        Assert.DoesNotContain("explosionSound", game.Run("press Keypad1", "wait 0.02"));
        // The bomb was bought but never cast, so the count stays at 1.
        Assert.Equal(1, Amount(1));
    }
}
