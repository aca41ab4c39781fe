// Stand-in for the Unity engine: 2D colliders with world bounds through their transform.
namespace UnityEngine
{
    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        public override Bounds bounds => transform.boundsOf(offset, size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 centre = transform.TransformPoint(offset);
                float r = System.MathF.Max(Vector3.Distance(transform.TransformPoint(offset + new Vector2(radius, 0f)), centre),
                    Vector3.Distance(transform.TransformPoint(offset + new Vector2(0f, radius)), centre));
                return new Bounds(centre, new Vector3(r * 2f, r * 2f, 0f));
            }
        }
    }
}
