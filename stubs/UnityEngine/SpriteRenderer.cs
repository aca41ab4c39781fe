// Stand-in for the Unity engine: draws nothing; visible while a unit square at its transform is in the camera's view.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;

        public bool isVisible
        {
            get
            {
                Bounds square = transform.boundsOf(Vector2.zero, new Vector2(1f, 1f));
                Vector3 min = Camera.main.ViewportToWorldPoint(Vector3.zero), max = Camera.main.ViewportToWorldPoint(Vector3.one);
                return gameObject.activeInHierarchy && square.min.x < max.x && square.max.x > min.x && square.min.y < max.y && square.max.y > min.y;
            }
        }
    }
}
