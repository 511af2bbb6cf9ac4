// The start: a console host that stands in for the Unity player. It loads the menu scene and runs
// one typed command a line, each followed by one frame.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Session session = new Session(Path.Combine(Directory.GetCurrentDirectory(), "save"), args.Contains("--handheld"));
        string line;
        while ((line = Console.ReadLine()) != null && session.Run(line))
        {
        }
        // The game quits, and Unity writes the preferences then.
        PlayerPrefs.Save();
    }
}

public class Session
{
    public Session(string savePath, bool handheld)
    {
        Engine.Reset();
        Application.persistentDataPath = savePath;
        Directory.CreateDirectory(savePath);
        SystemInfo.deviceType = handheld ? DeviceType.Handheld : DeviceType.Desktop;
        Engine.RegisterScene(0, Scenes.Menu);
        Engine.RegisterScene(1, Scenes.Gameplay);
        SceneManager.LoadScene(0);
        Engine.LoadPending();
        Frame();
    }

    /// <summary>One frame, and the first frame of a scene that it loads, as no input comes before it.</summary>
    static void Frame()
    {
        int loads = Engine.SceneLoads;
        Engine.Frame();
        if (Engine.SceneLoads != loads)
        {
            Engine.Frame();
        }
    }

    /// <summary>Runs one command and its frame; false once the game is to end.</summary>
    public bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "quit":
                return false;
            case "press":
                Engine.KeyDown(Key(words[1]));
                Frame();
                Engine.KeyUp(Key(words[1]));
                break;
            case "hold":
                Engine.KeyDown(Key(words[1]));
                Frame();
                break;
            case "release":
                Engine.KeyUp(Key(words[1]));
                Frame();
                break;
            case "click":
                Button button = Find<Button>(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                if (button != null)
                {
                    Engine.Call(button.onClick.Invoke);
                }
                Frame();
                break;
            case "type":
                InputField field = Find<InputField>(words[1]);
                if (field != null)
                {
                    field.text = string.Join(" ", words.Skip(2));
                }
                Frame();
                break;
            case "stick":
                Joystick stick = Find<Joystick>(words[1]);
                if (stick != null)
                {
                    stick.Horizontal = Number(words[2]);
                    stick.Vertical = Number(words[3]);
                }
                Frame();
                break;
            case "wait":
                for (int i = (int)Math.Round(Number(words[1]) / Engine.FrameTime); i > 0 && !Engine.QuitRequested; i--)
                {
                    Frame();
                }
                break;
            case "show":
                foreach (GameObject g in Engine.SceneObjects.Where(g => g.activeInHierarchy))
                {
                    Text text = g.GetComponent<Text>();
                    if (text != null && text.enabled)
                    {
                        Console.WriteLine(g.name + ": " + text.text + (text.color.Equals(Color.black) ? "" : " " + text.color));
                    }
                }
                Frame();
                break;
            case "pos":
                string name = string.Join(" ", words.Skip(1));
                Transform named = Find<Transform>(name);
                if (named != null)
                {
                    Console.WriteLine(name + ": " + named.position);
                }
                Frame();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
        return !Engine.QuitRequested;
    }

    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The component on the Nth active object of that name.</summary>
    static T Find<T>(string name, int nth = 1) where T : Component
    {
        T found = Engine.SceneObjects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).Skip(nth - 1).FirstOrDefault();
        if (found == null)
        {
            Console.WriteLine("no active " + typeof(T).Name + " named " + name);
        }
        return found;
    }
}
