// Stand-in for the Unity engine: the namespace the scripts name; they call nothing in it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
