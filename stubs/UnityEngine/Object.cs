// Stand-in for the Unity engine: the base of engine objects. A destroyed one compares equal to null.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == compares as Unity does; Equals and GetHashCode stay by reference
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Destroys the object with its children at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.destroyLater(obj);

        /// <summary>Copies the whole hierarchy; fields that point into it point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = original.copy(copies);
            foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
            {
                behaviour.pointAtCopies(copies);
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.right = rotation * Vector3.right;
            return copy;
        }
    }
}
