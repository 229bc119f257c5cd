// Stand-in for the Unity engine (headless): Resources.Load over the Resources/ folder beside the
// program (.txt -> TextAsset, .prefab placeholder -> GameObject template, art and sound -> blank
// placeholders), and the asset types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_dicCache = new Dictionary<string, Object>();
        static Dictionary<string, Type> s_dicComponentTypes;

        public static string root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            Object o;
            if (s_dicCache.TryGetValue(key, out o) && o) return o;
            string file = Path.Combine(root, path);
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab")) o = BuildPrefab(path, File.ReadAllLines(file + ".prefab"));
            else if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt")) o = new TextAsset(File.ReadAllBytes(file + ".txt"));
            else if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || typeof(Component).IsAssignableFrom(type)) return null;
            else o = (Object)Activator.CreateInstance(type, true);      // missing art or sound: a blank placeholder
            o.name = Path.GetFileName(path);
            s_dicCache[key] = o;
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        // One object a line, two spaces of indent per level, then "name: Component, Component";
        // "name, key: …" gives the object more item keys than its name (one widget under two keys);
        // a key with a leading "^" (also on the name) goes to the UIItemManager enclosing the one the
        // object is under (a button of a nested panel that the outer view binds);
        // naming Transform among the components binds the entries to the Transform, not the object;
        // a leading "!" before the name starts the object inactive (an overlay the code shows later).
        // The whole hierarchy is built first, then the components are added (no lifecycle: a template).
        static GameObject BuildPrefab(string path, string[] lines)
        {
            var stack = new List<GameObject>();
            var comps = new List<KeyValuePair<GameObject, string>>();
            var keys = new Dictionary<GameObject, string[]>();
            var transforms = new HashSet<GameObject>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0) continue;
                int depth = Math.Min((raw.Length - raw.TrimStart(' ').Length) / 2, stack.Count);
                if (depth == 0 && stack.Count > 0) throw new FormatException(path + ".prefab: more than one root object");
                int colon = line.IndexOf(':');
                string[] names = (colon < 0 ? line : line.Substring(0, colon)).Split(',');
                bool bInactive = names[0].StartsWith("!");
                if (bInactive) names[0] = names[0].Substring(1);
                var go = new GameObject(names[0].Trim().TrimStart('^'), true);
                go.m_bActive = !bInactive;
                keys[go] = Array.ConvertAll(names, n => n.Trim());
                if (depth > 0) go.transform.SetParentRaw(stack[depth - 1].transform);
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                if (colon >= 0) comps.Add(new KeyValuePair<GameObject, string>(go, line.Substring(colon + 1)));
            }
            foreach (var kv in comps)
            {
                foreach (string part in kv.Value.Split(','))
                {
                    string name = part.Trim();
                    if (name == "Transform") transforms.Add(kv.Key);
                    if (name.Length == 0 || name == "Transform") continue;
                    Type t = ComponentType(name);
                    if (t == null) Debug.LogWarning(path + ".prefab: no component type named " + name);
                    else kv.Key.AddComponent(t);
                }
            }
            foreach (var kv in comps)
            {
                Component mgr = kv.Key.GetComponent("UIItemManager");
                if (mgr != null) FillItems(mgr, kv.Key.transform, keys, transforms);
            }
            return stack.Count > 0 ? stack[0] : null;
        }

        // The entries a UIItemManager would have been given in the editor: every object below it,
        // keyed by its name, down to (and including) an object with its own UIItemManager; below
        // that one (bOuter) only the "^" keys.
        static void FillItems(Component mgr, Transform t, Dictionary<GameObject, string[]> keys, HashSet<GameObject> transforms, bool bOuter = false)
        {
            System.Reflection.FieldInfo f = mgr.GetType().GetField("onSceneItems");
            var items = (System.Collections.IList)(f != null ? f.GetValue(mgr) : mgr.GetType().GetProperty("onSceneItems").GetValue(mgr));
            Type entry = mgr.GetType().GetNestedType("MyDictionay");
            foreach (Transform child in t.m_lstChildren)
            {
                object value = transforms.Contains(child.gameObject) ? (object)child : child.gameObject;
                foreach (string key in keys[child.gameObject])
                    if (key.StartsWith("^") == bOuter) items.Add(Activator.CreateInstance(entry, key.TrimStart('^'), value));
                if (child.gameObject.GetComponent("UIItemManager") == null) FillItems(mgr, child, keys, transforms, bOuter);
                else if (!bOuter) FillItems(mgr, child, keys, transforms, true);
            }
        }

        // Component types of the game assembly (engine, NGUI and game scripts) by simple name.
        static Type ComponentType(string name)
        {
            if (s_dicComponentTypes == null)
            {
                s_dicComponentTypes = new Dictionary<string, Type>();
                foreach (Type t in typeof(Object).Assembly.GetTypes())
                    if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !s_dicComponentTypes.ContainsKey(t.Name)) s_dicComponentTypes[t.Name] = t;
            }
            Type type;
            return s_dicComponentTypes.TryGetValue(name, out type) ? type : null;
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_arrBytes;
        internal TextAsset(byte[] bytes) { m_arrBytes = bytes; }
        private TextAsset() : this(new byte[0]) { }

        public byte[] bytes { get { return m_arrBytes; } }
        public string text { get { return new StreamReader(new MemoryStream(m_arrBytes), Encoding.UTF8, true).ReadToEnd(); } }
    }

    public enum TextureFormat { RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] m_arrPixels;
        private Texture2D() { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            this.width = width;
            this.height = height;
            m_arrPixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors) { m_arrPixels = (Color[])colors.Clone(); }
        public void Apply() { }        // nothing is uploaded: there is no graphics device

        // Reads the size from a PNG header; other data leaves the texture as it was, like Unity.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            m_arrPixels = new Color[width * height];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Rect textureRect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { textureRect = rect, name = texture != null ? texture.name : "" };
        }
    }
}
