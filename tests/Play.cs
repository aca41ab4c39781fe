// Runs the game's frames for the tests, as the example does. The engine's state is static: tests run one at a time.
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
}
