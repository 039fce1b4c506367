// Stand-in for UnityEngine.GameObject: components, activity and lookup in the hierarchy.
using System;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal bool isActive = true;
        internal bool isAsset;
        internal bool suspended;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            rectTransform = new RectTransform { owner = this };
            components.Add(rectTransform);
            if (!asset)
            {
                HeadlessPlayer.objects.Add(this);
            }
        }

        public Transform transform
        {
            get { return rectTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return isActive; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = rectTransform; t != null; t = t.parentTransform)
                {
                    if (!t.owner.isActive)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        // Whether the object takes part in the player's life: in the scene, not a loaded prefab, not being copied.
        internal bool Live
        {
            get { return !isAsset && !suspended && !destroyed; }
        }

        public void SetActive(bool value)
        {
            if (isActive != value)
            {
                isActive = value;
                Life.RefreshTree(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return rectTransform;
            }
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var t in new[] { required.m_Type0, required.m_Type1, required.m_Type2 })
                {
                    if (t != null && !t.IsAbstract && GetComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Life.Refresh(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            Collect(this, found, false, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                Collect(this, found, true, includeInactive);
            }
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = rectTransform; t != null; t = t.parentTransform)
            {
                var found = t.owner.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        private static void Collect<T>(GameObject go, List<T> found, bool deep, bool includeInactive)
        {
            foreach (var c in go.components)
            {
                if (c is T item)
                {
                    found.Add(item);
                }
            }
            if (deep)
            {
                foreach (var child in go.rectTransform.children)
                {
                    if (includeInactive || child.owner.isActive)
                    {
                        Collect(child.owner, found, true, includeInactive);
                    }
                }
            }
        }

        // An active object by name, or by its path of names from a root.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var go = HeadlessPlayer.Find(name.TrimStart('/'));
                return go != null && go.activeInHierarchy ? go : null;
            }
            foreach (var go in HeadlessPlayer.objects)
            {
                if (!go.destroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
