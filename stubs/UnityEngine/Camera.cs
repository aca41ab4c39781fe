// Stand-in for the Unity engine: an orthographic camera over the 800 x 600 screen.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>The first camera made.</summary>
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.gameObject.activeInHierarchy);

        float aspect => (float)Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + (p.x - 0.5f) * 2f * orthographicSize * aspect, at.y + (p.y - 0.5f) * 2f * orthographicSize, at.z + p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3(((p.x - at.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - at.y) / (2f * orthographicSize) + 0.5f) * Screen.height, p.z - at.z);
        }
    }
}
