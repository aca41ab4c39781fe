// Stand-in for the Unity engine: Quit raises quitting, and the example stops.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
