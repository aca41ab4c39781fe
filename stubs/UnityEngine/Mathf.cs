// Stand-in for the Unity engine: float math.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Abs(float f) => MathF.Abs(f);

        public static float Sqrt(float f) => MathF.Sqrt(f);

        public static float Log(float f) => MathF.Log(f);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }
}
