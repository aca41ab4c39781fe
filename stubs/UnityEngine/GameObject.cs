// Stand-in for the Unity engine: an object in the scene, with a transform and components.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's scripts
        /// when this changes their active state.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>()
        {
            if (transform is T found)
                return found;
            foreach (Component component in components)
            {
                if (component is T match)
                    return match;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        internal GameObject copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.localAngle = transform.localAngle;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components)
            {
                Component clone = component.clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in transform)
            {
                child.gameObject.copy(copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }
}
