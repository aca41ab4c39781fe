// Stand-in for the Unity engine: the base of the game's scripts. Engine runs their messages.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Runs the routine at once up to its first yield, then one step a frame.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.startCoroutine(this, routine);

        public void StopAllCoroutines() => Engine.stopCoroutines(this);

        internal void pointAtCopies(Dictionary<Object, Object> copies)
        {
            for (System.Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object value && copies.TryGetValue(value, out Object copy))
                        field.SetValue(this, copy);
                }
            }
        }
    }
}
