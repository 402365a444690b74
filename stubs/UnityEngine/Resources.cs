// Stand-in for the Unity engine: Resources (text assets, prefab templates from view data, blank art placeholders), TextAsset, ScriptableObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public long dataSize => data.Length;
        public override string ToString() => text;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Serialized.New(type);
            o.name = "";
            foreach (var m in new[] { "Awake", "OnEnable" })
            {
                var mi = Lifecycle.FindMethod(type, m);
                if (mi != null && mi.GetParameters().Length == 0)
                    try { mi.Invoke(o, null); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
            return o;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));

        /// <summary>TextAsset: Resources/&lt;path&gt;.json/.txt/.bytes (null if missing). GameObject or component: a prefab template
        /// (view data Resources/&lt;path&gt;.json or blank, nulls filled; not in the scene). Anything else: a blank placeholder.</summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object)) type = File.Exists(ViewData.FilePath(path, ".json")) || !File.Exists(ViewData.FilePath(path, ".txt")) ? typeof(GameObject) : typeof(TextAsset);
            if (type == typeof(TextAsset))
            {
                if (cache.TryGetValue("text:" + path, out var ta)) return ta;
                foreach (var ext in new[] { ".json", ".txt", ".bytes" })
                {
                    var f = ViewData.FilePath(path, ext);
                    if (File.Exists(f)) return cache["text:" + path] = new TextAsset(File.ReadAllBytes(f)) { name = LastPart(path) };
                }
                return null;
            }
            // A GameObject or component type gives a blank template here even when no view data
            // file exists, where Unity returns null.
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (!cache.TryGetValue("prefab:" + path, out var o) || o == null)
                {
                    var desc = ViewData.Read(path);
                    var main = ViewData.TypeOf(desc, type == typeof(GameObject) || type.IsAbstract || typeof(Transform).IsAssignableFrom(type) ? null : type);
                    var go = ViewData.Make(LastPart(path), main, desc, null, false);
                    FillTemplate(go);
                    cache["prefab:" + path] = o = go;
                }
                var tpl = (GameObject)o;
                if (type == typeof(GameObject)) return tpl;
                var c = tpl.GetComponent(type);
                // Unity returns null when the prefab has no such component; this stub adds one to
                // the template and fills it.
                if (c == null && !type.IsAbstract)
                {
                    c = Lifecycle.Add(tpl, type, false);
                    Filler.Fill(c);
                }
                return c;
            }
            // Any other non-abstract engine type gets a blank cached placeholder named after the
            // path, while Unity returns null when no asset exists there.
            var key = type.FullName + ":" + path;
            if (!cache.TryGetValue(key, out var ph) || ph == null) cache[key] = ph = Placeholder(type, LastPart(path));
            return ph;
        }

        /// <summary>
        /// LoadAll gives at most the one object Load finds at that exact path; Unity loads every
        /// matching asset in the folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { var o = Load<T>(path); return o != null ? new[] { o } : new T[0]; }
        /// <summary>
        /// UnloadAsset does nothing here, and UnloadUnusedAssets returns an operation without
        /// unloading anything.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        /// <summary>A blank asset of any engine type, named as asked.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
            var o = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Serialized.New(type);
            o.name = name;
            return o;
        }

        internal static void FillTemplate(GameObject root)
        {
            var comps = new List<Component>();
            Collect(root, comps);
            foreach (var c in comps) Filler.Fill(c);
        }
        static void Collect(GameObject go, List<Component> comps)
        {
            comps.AddRange(go.components);
            foreach (var ch in go.trans.children) Collect(ch.go, comps);
        }

        static string LastPart(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

        internal static void Reset() => cache.Clear();
    }
}
