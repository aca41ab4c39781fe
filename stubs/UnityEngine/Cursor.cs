// Stand-in for the Unity engine: the system cursor's lock and visibility.
namespace UnityEngine
{
    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }
}
