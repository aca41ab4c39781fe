// The engine's part: loads the scene, runs its frames and turns typed commands into input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string commands = "commands: show | wait S | key NAME | click start|restart|newgame|quit | move DX DY [N] | down | up | volume V | sensitivity V";
    /// <summary>
    /// Set by the quitting handler and checked by the read loop and frame loops, so a quit
    /// mid-command skips the remaining frames.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Scene scene = Scene.Load();
        // Scene.Load's objects wake on the next frame, so this one runs before the first command.
        Engine.Frame();
        Console.WriteLine(commands);
        string line;
        // Ends on quit or closed input; lines of only spaces give no words and are skipped.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
                run(scene, words);
        }
    }

    static void run(Scene scene, string[] words)
    {
        int repeats = 1;
        switch (words[0])
        {
            case "show":
                show(scene);
                break;
            // Seconds become frames at 60 a second, rounded: 0.5 gives 30 frames, and 0.01 gives
            // 0.6 and so one frame.
            case "wait" when words.Length == 2 && number(words[1], out float seconds):
                frames((int)MathF.Round(seconds * 60f));
                break;
            // KeyCode names must match as written, as this TryParse is case-sensitive; one frame
            // runs so the game reads the press.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
                Input.PressKey(key);
                frames(1);
                break;
            case "click" when words.Length == 2:
                // The action runs at once, with no frame; a button not active in the hierarchy
                // counts as absent.
                if (!scene.click(words[1]))
                    Console.WriteLine("there is no " + words[1] + " button on screen");
                break;
            // DX and DY are the mouse movement per frame for N frames: "move 10 0 3" moves the
            // pointer 30 px right unless the screen edge clamps it; a bad N prints the usage.
            case "move" when words.Length >= 3 && number(words[1], out float x) && number(words[2], out float y)
                && (words.Length == 3 || int.TryParse(words[3], out repeats)):
                for (int i = repeats; i > 0 && !quit; i--)
                {
                    Input.SetAxes(x, y);
                    frames(1);
                }
                break;
            case "down":
            case "up":
                // SetMouseButton derives press and release edges, so a second "down" without an
                // "up" between reports no new press.
                Input.SetMouseButton(words[0] == "down");
                frames(1);
                break;
            case "volume" when words.Length == 2 && number(words[1], out float volume):
                PlayerPreferences.soundVolume = volume;
                break;
            case "sensitivity" when words.Length == 2 && number(words[1], out float sensitivity):
                PlayerPreferences.mouseSensitivity = sensitivity;
                break;
            default:
                Console.WriteLine(commands);
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes a point the decimal separator in any system locale.
    /// </summary>
    static bool number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    static void frames(int count)
    {
        for (int i = 0; i < count && !quit; i++)
        {
            Engine.Frame();
        }
    }

    static void show(Scene scene)
    {
        StageController stage = scene.stageController;
        PlayerInputController input = scene.playerInputController;
        Console.WriteLine("stage " + stage.stage + ", state " + stage.stageState);
        if (stage.storyContainer.gameObject.activeInHierarchy)
            Console.WriteLine("story (font " + stage.storyText.fontSize + "): " + stage.storyText.text);
        Console.WriteLine("buttons: " + string.Join(", ", scene.buttonsOnScreen));
        Console.WriteLine("menu " + (input.mainMenu.activeSelf ? "shown" : "hidden") + ", no-defeat text " + (input.noDefeatText.activeSelf ? "shown" : "hidden"));
        // Active tool slots are named by casting the index to ToolType; one whose image's red
        // channel is below 1 is labelled green.
        Console.WriteLine("tools: " + string.Join(", ", Enumerable.Range(0, 5).Where(i => input.toolUIElements[i].activeSelf)
            .Select(i => (ToolType)i + (input.toolUIElementImages[i].color.r < 1f ? " (green)" : ""))));
        Vector3 cursor = input.cursor.transform.position;
        Console.WriteLine(format("cursor {0} at ({1:0}, {2:0}) px, ", input.cursor.GetComponent<Image>().sprite.name, cursor.x, cursor.y)
            + (input.cursor.activeSelf ? "shown" : "hidden"));
        // Every direct child of the enemy container is reported with its script's class name in
        // capitals, its world position and its screen pixels.
        foreach (Transform enemy in scene.enemyContainer)
        {
            Vector3 screen = Camera.main.WorldToScreenPoint(enemy.position);
            Console.WriteLine(format("{0} at ({1:0.00}, {2:0.00}), screen ({3:0}, {4:0}) px", enemy.GetComponent<Enemy>().GetType().Name.ToUpperInvariant(),
                enemy.position.x, enemy.position.y, screen.x, screen.y));
        }
    }

    static string format(string text, params object[] args) => string.Format(CultureInfo.InvariantCulture, text, args);
}
