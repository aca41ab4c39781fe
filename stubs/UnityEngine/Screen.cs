// Stand-in for the Unity engine: an 800 x 600 screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }
}
