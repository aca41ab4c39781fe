// Runs the game's frames for the tests, as the example does. The engine's state is static: tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>Loads the scene and runs its first frame.</summary>
    public static Scene load()
    {
        Scene scene = Scene.Load();
        Engine.Frame();
        return scene;
    }

    public static void seconds(float s)
    {
        for (int i = 0; i < s * 60f; i++)
        {
            Engine.Frame();
        }
    }

    public static void key(KeyCode key)
    {
        Input.PressKey(key);
        Engine.Frame();
    }

    /// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
    public static void until(Func<bool> condition, float maxSeconds)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < maxSeconds * 60f, "timed out");
            Engine.Frame();
        }
    }

    /// <summary>Moves the mouse by the axes, in screen pixels a frame at full sensitivity, for the given frames.</summary>
    public static void move(float x, float y, int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Input.SetAxes(x / PlayerPreferences.mouseSensitivity, y / PlayerPreferences.mouseSensitivity);
            Engine.Frame();
        }
    }

    /// <summary>Moves the cursor onto a point of the world in one frame.</summary>
    public static void pointAt(Vector3 world)
    {
        Vector3 delta = Camera.main.WorldToScreenPoint(world) - PlayerInputController.instance.cursor.transform.position;
        move(delta.x, delta.y);
    }

    public static void button(bool held)
    {
        Input.SetMouseButton(held);
        Engine.Frame();
    }

    /// <summary>Starts the stage with the tool of that stage in hand.</summary>
    public static Scene playStage(int stage)
    {
        Scene scene = load();
        key(KeyCode.F1 + stage - 1);
        scene.click("start");
        key(KeyCode.Alpha1 + stage - 1);
        return scene;
    }

    /// <summary>Makes an enemy as a wave does, places it, and runs the frame it starts in.</summary>
    public static T place<T>(EnemyType type, Vector3 at) where T : Enemy
    {
        GameObject enemy = EnemySpawnController.instance.makeEnemy(new StageWave(type, 1, 0, true));
        enemy.transform.position = at;
        Engine.Frame();
        return enemy.GetComponent<T>();
    }

    /// <summary>What the action writes to standard output: the log and the sounds played.</summary>
    public static string output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return written.ToString();
    }

    public static Enemy[] enemies(Scene scene) => scene.enemyContainer.Cast<Transform>().Select(t => t.GetComponent<Enemy>()).ToArray();
}
