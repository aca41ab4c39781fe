// Stand-in for the Unity engine: a UI image.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }
}
