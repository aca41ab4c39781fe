// Stand-in for the Unity engine: position, rotation about z and scale in a parent-child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal float localAngle;

        public Transform parent { get; private set; }

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        float angle => localAngle + (parent == null ? 0f : parent.angle);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Vector3 right
        {
            get => Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;
            set => localAngle += MathF.Atan2(value.y, value.x) * 180f / MathF.PI - angle;
        }

        public Vector3 up
        {
            get => Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.up;
            set => localAngle += MathF.Atan2(value.y, value.x) * 180f / MathF.PI - 90f - angle;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 scaled = new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            Vector3 local = localPosition + Quaternion.AngleAxis(localAngle, Vector3.forward) * scaled;
            return parent == null ? local : parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = parent == null ? p : parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.AngleAxis(-localAngle, Vector3.forward) * (local - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            // Only the world position is kept; Unity with worldPositionStays also keeps world
            // rotation and scale by changing the local ones.
            if (worldPositionStays)
                position = world;
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        /// <summary>The world box of a rectangle of this transform's space, z extent 0.</summary>
        internal Bounds boundsOf(Vector2 offset, Vector2 size)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue), max = -min;
            for (int corner = 0; corner < 4; corner++)
            {
                Vector3 p = TransformPoint(new Vector3(offset.x + size.x * ((corner & 1) - 0.5f), offset.y + size.y * ((corner >> 1) - 0.5f)));
                min = new Vector3(MathF.Min(min.x, p.x), MathF.Min(min.y, p.y), position.z);
                max = new Vector3(MathF.Max(max.x, p.x), MathF.Max(max.y, p.y), position.z);
            }
            return new Bounds((min + max) / 2f, max - min);
        }
    }

    /// <summary>
    /// Empty here; Unity's RectTransform adds anchors, pivot and size for UI layout.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}
