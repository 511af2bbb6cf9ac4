/*
 * Tests components that no scene holds by building them directly on new GameObjects. Each test
 * then drives one or more engine frames and asserts on positions, return values or printed output.
 * The constructor and Dispose reset the shared engine and redirect the console, so each test
 * starts with an empty world and a fresh capture.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Parts that no scene carries, each made as a caller would and run a frame or two.</summary>
public class PartsTests : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    public PartsTests()
    {
        // Engine.Reset runs before the test starts, so objects left by an earlier test do not take
        // part in this one's frames.
        Engine.Reset();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Engine.Reset();
    }

    [Fact]
    public void CameraControl_FollowsThePlayerClampedToItsBounds()
    {
        GameObject player = new GameObject("Player");
        CameraControl camera = null;
        Engine.Build(() =>
        {
            camera = new GameObject("Camera").AddComponent<CameraControl>();
            camera.player = player;
            camera.CameraFollow = true;
            camera.y = 5;
        });
        // From the three frames below, these bounds keep x between 2 and 8 and z at most 10.
        // Height stays at the camera's y of 5.
        camera.ChangeCoordinateValue(10, 0, 8, 2);

        player.transform.position = new Vector3(4, 0, 3);
        Engine.Frame();
        // At (4, 0, 3) the player is inside the bounds, so the camera matches x and z exactly.
        Assert.Equal("(4.00, 5.00, 3.00)", camera.transform.position.ToString());
        player.transform.position = new Vector3(9, 0, 3);
        Engine.Frame();
        Assert.Equal("(8.00, 5.00, 3.00)", camera.transform.position.ToString());
        player.transform.position = new Vector3(1, 0, 12);
        Engine.Frame();
        Assert.Equal("(2.00, 5.00, 10.00)", camera.transform.position.ToString());
    }

    [Fact]
    public void ButtonControl_TellsWhetherAnyDirectionButtonIsHeld()
    {
        ButtonControl control = new GameObject("Pad").AddComponent<ButtonControl>();
        Button[] buttons = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            buttons[i] = new GameObject("Direction" + i).AddComponent<Button>();
            buttons[i].gameObject.AddComponent<ButtonPressed>();
        }
        (control.Left, control.Right, control.Up, control.Down) = (buttons[0], buttons[1], buttons[2], buttons[3]);
        Engine.Frame();
        Assert.False(control.CheckButtonPressed());

        // Pressing and releasing only the Down button shows that a single held direction is enough
        // to make the check true.
        buttons[3].GetComponent<ButtonPressed>().OnPointerDown(new UnityEngine.EventSystems.PointerEventData());
        Assert.True(control.CheckButtonPressed());
        buttons[3].GetComponent<ButtonPressed>().OnPointerUp(new UnityEngine.EventSystems.PointerEventData());
        Assert.False(control.CheckButtonPressed());
    }

    [Fact]
    public void TestAbility_LogsTheJoysticksDominantDirectionEachFrame()
    {
        Joystick joystick = new GameObject("Joystick").AddComponent<Joystick>();
        new GameObject("Tester").AddComponent<TestAbility>();
        // Sets the joystick axes, runs one frame and returns only the text printed during that
        // frame, trimmed.
        string Frame(float h, float v)
        {
            (joystick.Horizontal, joystick.Vertical) = (h, v);
            int start = output.GetStringBuilder().Length;
            Engine.Frame();
            return output.ToString().Substring(start).Trim();
        }

        // The larger axis decides the letter. For example, 0.3 and 0.6 gives U, because |0.6| >
        // |0.3| and 0.6 is positive.
        Assert.Equal("U", Frame(0.3f, 0.6f));
        Assert.Equal("D", Frame(0.2f, -0.7f));
        Assert.Equal("L", Frame(-0.7f, 0.2f));
        Assert.Equal("R", Frame(0.7f, -0.2f));
        // When both axes are equal, as with 0.6 and 0.6, nothing is logged.
        Assert.Equal("", Frame(0.6f, 0.6f));
    }

    [Fact]
    public void MultiKeyDictionary_ReadingAMissingKeyAddsAnEmptyInnerOne_ContainsKeyAddsNone()
    {
        MultiKeyDictionary<string, int, string> dictionary = new MultiKeyDictionary<string, int, string>();
        // ContainsKey on a missing outer key leaves the dictionary empty.
        Assert.False(dictionary.ContainsKey("a", 1));
        Assert.Empty(dictionary);

        // Writing through the indexer first creates the inner dictionary for "a".
        dictionary["a"][1] = "one";
        Assert.True(dictionary.ContainsKey("a", 1));
        Assert.False(dictionary.ContainsKey("a", 2));
        Assert.Empty(dictionary["b"]);
        // Only reading dictionary["b"] added "b", so the count covers "a" and "b".
        Assert.Equal(2, dictionary.Count);
    }
}
