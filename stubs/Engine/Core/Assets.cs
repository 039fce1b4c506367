// Stand-in for UnityEngine.Resources and assets: views built from their prefab text files, texts from files, blank art; and the components that only hold values (Animator, AudioSource, Canvas, CanvasGroup).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private const int MaxDepth = 6;
        internal static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // A prefab (`<root>/<path>.prefab`) as a GameObject or one of its components, a text file of any extension as a TextAsset, or blank art.
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(root, path);
            bool any = type == typeof(Object);
            Object found = null;
            if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var prefab = Cached(path + ".prefab", () => File.Exists(file + ".prefab") ? Build(path, File.ReadAllLines(file + ".prefab")) : null) as GameObject;
                found = prefab == null || any || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            if (found == null && (any || type == typeof(TextAsset)))
            {
                found = Cached(path + ".text", () => ReadText(file));
            }
            if (found == null && !any && !type.IsAbstract && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && type != typeof(TextAsset))
            {
                found = Cached(path + ":" + type.FullName, () => Placeholder(type, Path.GetFileName(path)));
            }
            return found;
        }

        private static Object Cached(string key, Func<Object> make)
        {
            if (!cache.TryGetValue(key, out var found) || !Object.Alive(found))
            {
                found = make();
                if (found != null)
                {
                    cache[key] = found;
                }
            }
            return found;
        }

        private static TextAsset ReadText(string file)
        {
            var dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            var name = Path.GetFileName(file);
            var match = Directory.GetFiles(dir, name + ".*").Where(f => f.EndsWith(".txt") || f.EndsWith(".json") || f.EndsWith(".bytes") || f.EndsWith(".csv") || f.EndsWith(".xml"))
                .Concat(File.Exists(file) ? new[] { file } : new string[0]).OrderBy(f => f).FirstOrDefault();
            return match == null ? null : new TextAsset(File.ReadAllBytes(match)) { name = name };
        }

        private static Object Placeholder(Type type, string name)
        {
            try
            {
                var made = (Object)Activator.CreateInstance(type, true);
                made.name = name;
                return made;
            }
            catch (MissingMethodException)
            {
                return null;
            }
        }

        private static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out var type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);
                types[name] = type;
            }
            return type;
        }

        // The view: an object named after the file with the component of the first line, its component and GameObject fields filled with children;
        // a line `field: N` gives an array or list field N children, a line `field: other/path` points a field at that prefab instead;
        // a line `+child/path: Component.Type member=value x,y off` gives the object at the path under the root (made when missing, or a child of the root of
        // that name moved there) that component (added when missing),
        // its members (`member=@path`: the component at that path, `@path,@path` a list of them; `member=x,y` a Vector2), a local position, inactivity.
        private static GameObject Build(string path, string[] lines)
        {
            string typeName = lines.Length > 0 ? lines[0].Trim() : "";
            var type = FindType(typeName);
            if (type == null || !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                Debug.LogError("Prefab " + path + " names no component class: " + typeName);
                return null;
            }
            var entries = new Dictionary<string, string>();
            var more = new List<Type>();
            var children = new List<string>();
            foreach (var line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                if (line.StartsWith("+"))
                {
                    children.Add(line.Substring(1));
                }
                else if (colon > 0)
                {
                    entries[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
                else if (FindType(line.Trim()) is Type extra && typeof(Component).IsAssignableFrom(extra))
                {
                    more.Add(extra);
                }
            }
            var go = new GameObject(Path.GetFileName(path), true);
            cache[path + ".prefab"] = go;
            if (type != typeof(GameObject))
            {
                Fill(go.AddComponent(type), entries, "", new List<Type> { type });
            }
            foreach (var extra in more)
            {
                Fill(go.AddComponent(extra), entries, "", new List<Type> { extra });
            }
            foreach (var child in children)
            {
                AddChild(go, child);
            }
            return go;
        }

        private static void AddChild(GameObject root, string line)
        {
            int colon = line.IndexOf(':');
            var go = root;
            foreach (var part in line.Substring(0, colon).Trim().Split('/'))
            {
                var next = go.transform.Find(part)?.gameObject;
                if (next == null)
                {
                    next = root.transform.Find(part)?.gameObject ?? new GameObject(part, true);
                    next.rectTransform.parentTransform?.children.Remove(next.rectTransform);
                    next.rectTransform.parentTransform = go.transform;
                    go.transform.children.Add(next.rectTransform);
                }
                go = next;
            }
            Component component = null;
            foreach (var word in line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var pair = word.Split('=');
                if (word == "off")
                {
                    go.SetActive(false);
                }
                else if (pair.Length == 2)
                {
                    var property = component.GetType().GetProperty(pair[0]);
                    var field = component.GetType().GetField(pair[0]);
                    var type = property?.PropertyType ?? field.FieldType;
                    object value = pair[1].StartsWith("@") ? Refer(root, pair[1], type)
                        : type == typeof(Vector2) ? new Vector2(Floats(pair[1])[0], Floats(pair[1])[1])
                        : type.IsEnum ? Enum.Parse(type, pair[1]) : Convert.ChangeType(pair[1], type, System.Globalization.CultureInfo.InvariantCulture);
                    if (property != null)
                    {
                        property.SetValue(component, value);
                    }
                    else
                    {
                        field.SetValue(component, value);
                    }
                }
                else if (word.Contains(','))
                {
                    var xy = Floats(word);
                    go.transform.localPosition = new Vector3(xy[0], xy[1], 0f);
                }
                else
                {
                    var type = FindType(word);
                    component = go.GetComponent(type);
                    if (component == null)
                    {
                        component = go.AddComponent(type);
                        Fill(component, new Dictionary<string, string>(), "", new List<Type> { type });
                    }
                }
            }
        }

        private static float[] Floats(string word)
        {
            return word.Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        }

        // `@path`: the component at that path of the prefab; `@path,@path…` for a list: the components at those paths.
        private static object Refer(GameObject root, string paths, Type type)
        {
            bool list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
            var found = paths.Split(',').Select(p => root.transform.Find(p.Substring(1)).GetComponent(list ? type.GetGenericArguments()[0] : type)).ToList();
            if (!list)
            {
                return found[0];
            }
            var items = (System.Collections.IList)Activator.CreateInstance(type);
            found.ForEach(c => items.Add(c));
            return items;
        }

        private static void Fill(Component component, Dictionary<string, string> lines, string prefix, List<Type> path)
        {
            foreach (var field in Headless.Cloner.SerializedFields(component.GetType()).ToList())
            {
                if (field.DeclaringType.Assembly == typeof(Object).Assembly)
                {
                    continue;
                }
                var type = field.FieldType;
                string key = prefix + field.Name;
                lines.TryGetValue(key, out var line);
                var element = type.IsArray ? type.GetElementType()
                    : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
                if (element != null)
                {
                    int.TryParse(line, out var n);
                    if (line == null && field.GetValue(component) != null)
                    {
                        continue;
                    }
                    var items = Array.CreateInstance(element, n);
                    for (int i = 0; i < n; i++)
                    {
                        var item = Make(component, field.Name + "[" + i + "]", element, lines, key + ".", path);
                        if (item != null)
                        {
                            items.SetValue(item, i);
                        }
                    }
                    field.SetValue(component, type.IsArray ? items : Activator.CreateInstance(type, items));
                }
                else if (line != null && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
                {
                    var prefab = Load(line, typeof(GameObject)) as GameObject;
                    field.SetValue(component, type == typeof(GameObject) || prefab == null ? prefab : prefab.GetComponent(type));
                }
                else if (line != null && (type.IsEnum || type == typeof(string)))
                {
                    // A line `field: value` (`child.field: value` for a child's field) sets an enum or string field.
                    field.SetValue(component, type.IsEnum ? Enum.Parse(type, line) : line);
                }
                else if (field.GetValue(component) == null)
                {
                    field.SetValue(component, Make(component, field.Name, type, lines, key + ".", path));
                }
            }
        }

        private static object Make(Component holder, string name, Type type, Dictionary<string, string> lines, string prefix, List<Type> path)
        {
            if (type == typeof(string))
            {
                return "";
            }
            if (type == typeof(GameObject))
            {
                return Child(holder, name);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (type.IsAbstract || path.Contains(type) || path.Count > MaxDepth)
                {
                    return null;
                }
                var made = Child(holder, name).AddComponent(type);
                if (!(made is Transform))
                {
                    path.Add(type);
                    Fill(made, lines, prefix, path);
                    path.RemoveAt(path.Count - 1);
                }
                return made;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return type.IsAbstract ? null : Placeholder(type, name);
            }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        private static GameObject Child(Component holder, string name)
        {
            var go = new GameObject(name, true);
            go.rectTransform.parentTransform = holder.transform;
            holder.transform.children.Add(go.rectTransform);
            return go;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public string text
        {
            get { return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;

        public static void ForceUpdateCanvases()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    // Holds its parameters; its state follows at once what was asked (a trigger or a true bool names the state; "Open" false is "Close"), so animations are over when they start.
    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        private string state = "";

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name)
            {
                hash = (hash ^ c) * 16777619;
            }
            lock (names)
            {
                names[(int)hash] = name;
            }
            return (int)hash;
        }

        private static string NameOf(int id)
        {
            lock (names)
            {
                return names.TryGetValue(id, out var name) ? name : id.ToString();
            }
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            parameters[id] = value;
            string name = NameOf(id);
            if (value)
            {
                state = name;
            }
            else if (name == "Open")
            {
                state = "Close";
            }
        }

        public void SetTrigger(string name)
        {
            state = name;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(StringToHash(state));
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly int hash;

        internal AnimatorStateInfo(int hash)
        {
            this.hash = hash;
        }

        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == hash;
        }
    }
}
