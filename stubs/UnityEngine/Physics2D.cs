// Stand-in for the Unity engine: a ray cast at a point finds the first active collider that holds it.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (Collider2D collider in Engine.active<Collider2D>())
            {
                Bounds bounds = collider.bounds;
                if (bounds.Contains(new Vector3(origin.x, origin.y, bounds.center.z)))
                    return new RaycastHit2D { collider = collider };
            }
            return new RaycastHit2D();
        }
    }
}
