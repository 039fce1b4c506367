// Stand-in for Unity's player loop: the host's entry points, the registry of live objects, the frame, destruction and copying.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Headless
{
    public static class HeadlessPlayer
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

        // Runs each frame after the coroutines and before LateUpdate, with the frame's delta time (DOTween's hook).
        public static event Action<float> BeforeLateUpdate;

        public static void Init(string persistentDataPath, string resourcesRoot = null)
        {
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            if (resourcesRoot != null)
            {
                Resources.root = resourcesRoot;
            }
        }

        public static void Post(Action action)
        {
            posted.Enqueue(action);
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.NextFrame();
            for (int n = posted.Count; n > 0 && posted.TryDequeue(out var action); n--)
            {
                Run(action);
            }
            for (int round = 0; round < 8; round++)
            {
                var starting = behaviours.Where(b => !b.started && b.enableCalled && !b.destroyed).ToList();
                if (starting.Count == 0)
                {
                    break;
                }
                foreach (var b in starting.Where(b => !b.started && b.enableCalled && !b.destroyed))
                {
                    b.started = true;
                    Life.Send(b, "Start");
                }
            }
            SendToRunning("Update");
            coroutines.ToList().ForEach(c => c.Resume(false));
            foreach (var handler in BeforeLateUpdate?.GetInvocationList() ?? new Delegate[0])
            {
                Run(() => ((Action<float>)handler)(Time.deltaTime));
            }
            SendToRunning("LateUpdate");
            coroutines.ToList().ForEach(c => c.Resume(true));
            var dying = doomed.ToList();
            doomed.Clear();
            dying.ForEach(DestroyNow);
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(o => o.destroyed);
        }

        public static void SetPaused(bool paused)
        {
            foreach (var b in behaviours.ToList())
            {
                if (!b.destroyed && b.owner.activeInHierarchy)
                {
                    Life.Send(b, "OnApplicationPause", paused);
                }
            }
        }

        public static IEnumerable<GameObject> Roots
        {
            get { return objects.Where(o => !o.destroyed && o.rectTransform.parentTransform == null).ToList(); }
        }

        // A live object by its path of names from a root; an active one where several have the path.
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            var found = new List<GameObject>();
            foreach (var root in Roots.Where(r => r.name == parts[0]))
            {
                Match(root.rectTransform, parts, 1, found);
            }
            return found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
        }

        private static void Match(Transform t, string[] parts, int index, List<GameObject> found)
        {
            if (index == parts.Length)
            {
                found.Add(t.owner);
                return;
            }
            foreach (var child in t.children.Where(c => NameInPath(c) == parts[index]))
            {
                Match(child, parts, index + 1, found);
            }
        }

        public static string PathOf(GameObject go)
        {
            var names = new List<string>();
            for (Transform t = go.rectTransform; t != null; t = t.parentTransform)
            {
                names.Insert(0, t.parentTransform == null ? t.name : NameInPath(t));
            }
            return string.Join("/", names);
        }

        // A child's name in a path; the second and later siblings of one name get "#2", "#3"... so that each
        // object has a path of its own.
        private static string NameInPath(Transform child)
        {
            var same = child.parentTransform.children.Where(c => c.name == child.name).ToList();
            var index = same.IndexOf(child);
            return index == 0 ? child.name : child.name + "#" + (index + 1);
        }

        public static void Reset()
        {
            foreach (var root in Roots)
            {
                DestroyNow(root);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            doomed.Clear();
            posted.Clear();
            Resources.cache.Clear();
            PlayerPrefs.Forget();
            Input.Clear();
            Time.Clear();
            Application.OpenedURLs.Clear();
            Application.QuitRequested = false;
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void SendToRunning(string message)
        {
            foreach (var b in behaviours.ToList())
            {
                if (b.started && b.enableCalled && !b.destroyed)
                {
                    Life.Send(b, message);
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (Object.Alive(obj) && !doomed.Contains(obj))
            {
                doomed.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj))
            {
                return;
            }
            if (obj is GameObject go)
            {
                TearDown(go);
                go.rectTransform.parentTransform?.children.Remove(go.rectTransform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                TearDown(c);
                c.owner.components.Remove(c);
            }
            else if (!(obj is Transform))
            {
                obj.destroyed = true;
            }
        }

        private static void TearDown(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.enableCalled)
                {
                    b.enableCalled = false;
                    Life.Send(b, "OnDisable");
                }
            }
            foreach (var child in go.rectTransform.children.ToList())
            {
                TearDown(child.owner);
            }
            go.components.ToList().ForEach(TearDown);
            go.destroyed = true;
        }

        private static void TearDown(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.enableCalled)
                {
                    b.enableCalled = false;
                    Life.Send(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Life.Send(b, "OnDestroy");
                    b.StopAllCoroutines();
                }
            }
            c.destroyed = true;
        }
    }

    // Object.Instantiate: copies an object's tree, its components and their serialized fields, pointing references inside the tree into the copy.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (!Object.Alive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var source = original as GameObject ?? (original as Component)?.owner;
            if (source == null)
            {
                return original.CloneAsset();
            }
            var map = new Dictionary<Object, Object>();
            var root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                root.rectTransform.SetParent(parent, false);
            }
            foreach (var go in map.Values.OfType<GameObject>())
            {
                go.suspended = false;
            }
            Life.RefreshTree(root);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { suspended = true, isActive = source.isActive };
            map[source] = copy;
            map[source.rectTransform] = copy.rectTransform;
            copy.rectTransform.CopyFrom(source.rectTransform);
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.owner = copy;
                copy.components.Add(made);
                if (c is Behaviour b)
                {
                    ((Behaviour)made).enabled = b.enabled;
                }
                map[c] = made;
            }
            foreach (var child in source.rectTransform.children)
            {
                var childCopy = CopyTree(child.owner, map);
                childCopy.rectTransform.parentTransform = copy.rectTransform;
                copy.rectTransform.children.Add(childCopy.rectTransform);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var field in SerializedFields(from.GetType()))
            {
                field.SetValue(to, Map(field.GetValue(from), field.GetValue(to), field.FieldType, map));
            }
        }

        // Unity's serialized fields: public or [SerializeField], not static, readonly or [NonSerialized], of a class up to MonoBehaviour.
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; NotCore(t); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static bool NotCore(Type t)
        {
            return t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object)
                && !typeof(Transform).IsAssignableFrom(t);
        }

        private static object Map(object value, object fresh, Type type, Dictionary<Object, Object> map)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                return value is Object o && map.TryGetValue(o, out var copy) ? copy : value;
            }
            if (type.IsValueType || type == typeof(string))
            {
                return value;
            }
            if (value == null || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(type))
            {
                return fresh;
            }
            if (type.IsArray)
            {
                var items = (Array)value;
                var result = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    result.SetValue(Map(items.GetValue(i), null, type.GetElementType(), map), i);
                }
                return result;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var result = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value)
                {
                    result.Add(Map(item, null, type.GetGenericArguments()[0], map));
                }
                return result;
            }
            bool serializable = type.IsDefined(typeof(SerializableAttribute), false) && !(type.Namespace ?? "").StartsWith("System");
            return serializable ? value : fresh;
        }
    }
}
