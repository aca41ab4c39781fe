// Runs the game's frames for the tests, as the example does. The engine's state is static: tests run one at a time.
using System;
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

    public static Enemy[] enemies(Scene scene) => scene.enemyContainer.Cast<Transform>().Select(t => t.GetComponent<Enemy>()).ToArray();
}
