// Stand-in for the Unity engine: random numbers from System.Random with a fixed seed.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) => random = new System.Random(seed);

        public static float value => (float)random.NextDouble();

        /// <summary>A whole number from min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
