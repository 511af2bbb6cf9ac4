using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the host, as typed commands, with what it prints.</summary>
public sealed class Game : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    public readonly string SaveFolder;
    Session session;

    public Game(bool handheld = false, string saveFolder = null)
    {
        SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "maze-tests", Guid.NewGuid().ToString());
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        session = new Session(SaveFolder, handheld);
    }

    /// <summary>All that this run has printed.</summary>
    public string Output => output.ToString();

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            session.Run(command);
        }
        return output.ToString().Substring(start);
    }

    /// <summary>Ends this run as the game quits, and starts the game again on the same save folder.</summary>
    public void Restart()
    {
        PlayerPrefs.Save();
        session = new Session(SaveFolder, SystemInfo.deviceType == DeviceType.Handheld);
    }

    /// <summary>Plays the Nth preset level of the Intermediate list.</summary>
    public void PlayPreset(int nth = 1) => Run("click Intermediate", "click LevelButton(Clone) " + nth);

    /// <summary>Plays a custom level of that size, gold and time.</summary>
    public void PlayCustom(int rows, int columns, int quests, int gold = 1000, int time = 100)
    {
        Run("click Custom");
        for (int i = 10; i != rows; i += Math.Sign(rows - i)) Run(rows > i ? "click RowsUp" : "click RowsDown");
        for (int i = 10; i != columns; i += Math.Sign(columns - i)) Run(columns > i ? "click ColumnsUp" : "click ColumnsDown");
        for (int i = 10; i != quests; i += Math.Sign(quests - i)) Run(quests > i ? "click QuestsUp" : "click QuestsDown");
        Run("type CustomGold " + gold, "type CustomTime " + time, "click Play");
    }

    public static string Text(string name) => Named(name).GetComponent<UnityEngine.UI.Text>().text;

    public static GameObject Named(string name) => Engine.SceneObjects.First(g => g.name == name);

    public static GameObject Player => GameManager.instance.PlayerInstance;

    /// <summary>Moves the player onto a spot, as walking there would.</summary>
    public static void Teleport(Vector3 spot) => Player.transform.position = spot;

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
    }
}
