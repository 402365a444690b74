// Stand-in for the Unity engine: building scene objects and prefabs the way loading them would (view data + filled serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>Scene building for the host: Begin, Build/MarkSingle..., End.</summary>
    public static class SceneLoad
    {
        static readonly Dictionary<Type, Object> singles = new Dictionary<Type, Object>();

        /// <summary>From now, new GameObjects/components do not run Awake/OnEnable yet (as while Unity deserializes a scene).</summary>
        public static void Begin() => Lifecycle.deferredMode = true;

        /// <summary>A GameObject named <paramref name="name"/> holding that component (or the view data's "$type" subclass), fields set from
        /// Resources/&lt;viewDataPath&gt;.json when it exists; null fields are filled at End.</summary>
        public static GameObject Build(Type componentType, string name, string viewDataPath)
        {
            var desc = viewDataPath == null ? null : ViewData.Read(viewDataPath);
            var t = ViewData.TypeOf(desc, componentType);
            if (componentType != null && (t == null || !componentType.IsAssignableFrom(t))) t = componentType;
            var go = ViewData.Make(name, t, desc, null, true);
            go.name = name;
            return go;
        }

        /// <summary>This object is the scene's single one of its type: a serialized field of that type filled later points at it.</summary>
        public static void MarkSingle(Object o)
        {
            if (o is GameObject) return;
            singles[o.GetType()] = o;
        }

        /// <summary>Fills every still-null serialized field of the objects built since Begin, then runs Awake/OnEnable in creation order.</summary>
        public static void End()
        {
            var built = World.objects.FindAll(g => Lifecycle.deferred.Contains(g) && !g.destroyed);
            var comps = new List<Component>();
            foreach (var g in built) comps.AddRange(g.components);
            foreach (var c in comps) Filler.Fill(c);
            ViewData.ResolveAbsolute();
            Lifecycle.deferredMode = false;
            built = World.objects.FindAll(g => Lifecycle.deferred.Contains(g) && !g.destroyed);
            Lifecycle.deferred.Clear();
            foreach (var g in built)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb) Lifecycle.Refresh(mb);
        }

        internal static Object Single(Type t)
        {
            if (singles.TryGetValue(t, out var o) && o != null) return o;
            Object found = null;
            foreach (var kv in singles)
                if (t.IsAssignableFrom(kv.Key) && kv.Value != null)
                {
                    if (found != null) return null;
                    found = kv.Value;
                }
            return found;
        }

        internal static void Reset()
        {
            singles.Clear();
            Lifecycle.deferred.Clear();
            Lifecycle.deferredMode = false;
        }
    }

    /// <summary>Fills null serialized references: blank children named after the field, singles, empty lists.</summary>
    internal static class Filler
    {
        const int MaxDepth = 6;

        /// <summary>Game components: every serialized field; the engine's own components: only [SerializeField] ones.</summary>
        internal static void Fill(Component c) => FillFields(c, c.go, new HashSet<Type> { c.GetType() }, 0);

        static void FillFields(object target, GameObject owner, HashSet<Type> chain, int depth)
        {
            bool stub = Serialized.IsStubType(target.GetType());
            foreach (var f in Serialized.Fields(target.GetType()))
            {
                if (stub && !f.IsDefined(typeof(SerializeField), false)) continue;
                var v = f.GetValue(target);
                if (v == null || v is Object o && o == null)
                {
                    var nv = NewValue(f.FieldType, f.Name, owner, chain, depth);
                    if (nv != null) f.SetValue(target, nv);
                }
                else if (!(v is Object) && !(v is string) && !f.FieldType.IsValueType)
                {
                    if (v is IList list)
                    {
                        foreach (var e in list)
                            if (e != null && !(e is Object) && !(e is string) && !e.GetType().IsValueType && !chain.Contains(e.GetType()))
                                FillFields(e, owner, With(chain, e.GetType()), depth + 1);
                    }
                    else if (!chain.Contains(v.GetType())) FillFields(v, owner, With(chain, v.GetType()), depth + 1);
                }
            }
        }

        static HashSet<Type> With(HashSet<Type> chain, Type t) => new HashSet<Type>(chain) { t };

        static object NewValue(Type ft, string fieldName, GameObject owner, HashSet<Type> chain, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            // A null component or GameObject reference gets a new blank object here: a child, or a
            // template for a prefab field. A Unity scene load leaves an unassigned reference null.
            if (typeof(Component).IsAssignableFrom(ft))
            {
                var single = SceneLoad.Single(ft);
                if (single != null) return single;
                if (chain.Contains(ft) || depth >= MaxDepth || ft.IsAbstract || ft.IsInterface) return null;
                var child = ViewData.IsPrefabField(fieldName) ? new GameObject(fieldName, false, true) : ViewData.NewChild(fieldName, owner);
                if (typeof(Transform).IsAssignableFrom(ft)) return typeof(RectTransform) == ft ? Lifecycle.Add(child, ft, false) : child.trans;
                var comp = Lifecycle.Add(child, ft, false);
                var sub = With(chain, ft);
                foreach (var c in child.components.ToArray()) FillFields(c, child, sub, depth + 1);
                return comp;
            }
            if (ft == typeof(GameObject)) return ViewData.IsPrefabField(fieldName) ? new GameObject(fieldName, false, true) : ViewData.NewChild(fieldName, owner);
            if (typeof(Object).IsAssignableFrom(ft) || ft.IsValueType) return null;
            if (Serialized.IsSerializableType(ft) && !chain.Contains(ft) && depth < MaxDepth)
            {
                var inst = Serialized.New(ft);
                FillFields(inst, owner, With(chain, ft), depth + 1);
                return inst;
            }
            return null;
        }
    }

    /// <summary>View data: JSON descriptions of prefabs and scene objects.</summary>
    internal static class ViewData
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        /// <summary>References written as an absolute path "/Root/child/...": set at SceneLoad.End, once every object is built and filled.</summary>
        static readonly List<(string path, Type type, Action<object> set)> absolute = new List<(string, Type, Action<object>)>();

        internal static void ResolveAbsolute()
        {
            foreach (var (path, type, set) in absolute)
            {
                var parts = path.Substring(1).Split(new[] { '/' }, 2);
                var root = World.Objects().FirstOrDefault(g => g.trans.parentT == null && g.name == parts[0]);
                var t = root == null ? null : parts.Length > 1 ? root.trans.Find(parts[1]) : root.trans;
                if (t == null) { Console.Error.WriteLine("view data: no object at " + path); continue; }
                set?.Invoke(type == typeof(GameObject) ? t.go : (object)t.go.GetComponent(type));
            }
            absolute.Clear();
        }

        internal static string FilePath(string path, string ext) => Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);

        internal static JObject Read(string path)
        {
            var file = FilePath(path, ".json");
            if (!File.Exists(file)) return null;
            try { return JObject.Parse(File.ReadAllText(file)); }
            catch (Exception e) { Console.Error.WriteLine("view data " + file + ": " + e.Message); return null; }
        }

        internal static Type Resolve(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] all;
                try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types; }
                foreach (var x in all)
                    if (x != null && (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
                if (t != null) break;
            }
            if (t == null) Console.Error.WriteLine("view data: unknown type " + name);
            return types[name] = t;
        }

        internal static Type TypeOf(JObject desc, Type fallback)
        {
            var n = (string)desc?["$type"];
            return n != null ? Resolve(n) ?? fallback : fallback;
        }

        /// <summary>A field named like "itemPrefab" holds a prefab: its object is a template outside the scene, not a child.</summary>
        internal static bool IsPrefabField(string fieldName) => fieldName.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;

        internal static GameObject NewChild(string name, GameObject owner)
        {
            var go = new GameObject(name, owner.inScene, true);
            go.trans.parentT = owner.trans;
            owner.trans.children.Add(go.trans);
            return go;
        }

        /// <summary>A GameObject with its main component, built from a description (null: blank).</summary>
        internal static GameObject Make(string name, Type mainType, JObject desc, GameObject parent, bool inScene)
        {
            var go = parent != null ? NewChild(name, parent) : new GameObject(name, inScene, true);
            var main = mainType != null ? Lifecycle.Add(go, mainType, false) : null;
            if (desc != null) Apply(go, main, desc);
            return go;
        }

        static bool Special(string key, Component main, string plain) =>
            key == "$" + plain || key == plain && (main == null || Serialized.Fields(main.GetType()).Find(f => f.Name == plain) == null);

        static void Apply(GameObject go, Component main, JObject desc)
        {
            foreach (var p in desc.Properties())
            {
                var k = p.Name; var v = p.Value;
                try
                {
                    if (k == "$type") continue;
                    if (Special(k, main, "name")) go.name = (string)v;
                    else if (Special(k, main, "active")) go.activeSelfFlag = (bool)v;
                    else if (Special(k, main, "components"))
                        foreach (var n in (JArray)v)
                        {
                            // A component is named, or described with "$type" and its own field values.
                            var d = n as JObject; var t = d != null ? TypeOf(d, null) : Resolve((string)n);
                            if (t != null && go.GetComponent(t) == null) { var c = Lifecycle.Add(go, t, false); if (d != null) Apply(go, c, d); }
                        }
                    else if (Special(k, main, "children"))
                        foreach (JObject ch in (JArray)v) Make("GameObject", TypeOf(ch, null), ch, go, go.inScene);
                    else if (Special(k, main, "position") || Special(k, main, "localPosition") || Special(k, main, "anchoredPosition"))
                        go.trans.localPos = (Vector3)ToStruct(v, typeof(Vector3));
                    else if (Special(k, main, "localScale")) go.trans.localScl = (Vector3)ToStruct(v, typeof(Vector3));
                    else if (Special(k, main, "localEulerAngles")) go.trans.localEulerAngles = (Vector3)ToStruct(v, typeof(Vector3));
                    else if (go.trans is RectTransform rt && (Special(k, main, "sizeDelta") || Special(k, main, "pivot") || Special(k, main, "anchorMin") || Special(k, main, "anchorMax")))
                    {
                        var val = (Vector2)ToStruct(v, typeof(Vector2));
                        var plain = k.TrimStart('$');
                        if (plain == "sizeDelta") rt.sizeDelta = val; else if (plain == "pivot") rt.pivot = val; else if (plain == "anchorMin") rt.anchorMin = val; else rt.anchorMax = val;
                    }
                    else if (main == null) Console.Error.WriteLine("view data: no component for '" + k + "' on " + go.name);
                    else SetField(main, k, v, go);
                }
                catch (Exception e) { Console.Error.WriteLine("view data: " + go.name + "." + k + ": " + e.Message); }
            }
        }

        static void SetField(object target, string key, JToken v, GameObject owner)
        {
            var f = Serialized.Fields(target.GetType()).Find(x => x.Name == key);
            var prop = f == null ? target.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public) : null;
            if (prop != null && prop.CanWrite) { prop.SetValue(target, Convert(v, prop.PropertyType, key, owner)); return; }
            if (f == null) { Console.Error.WriteLine("view data: no serialized field " + target.GetType().Name + "." + key); return; }
            int n = absolute.Count;
            f.SetValue(target, Convert(v, f.FieldType, key, owner));
            if (absolute.Count > n && absolute[n].set == null) absolute[n] = (absolute[n].path, absolute[n].type, o => f.SetValue(target, o));
        }

        static object Convert(JToken v, Type ft, string fieldName, GameObject owner)
        {
            if (v == null || v.Type == JTokenType.Null) return null;
            if (typeof(Component).IsAssignableFrom(ft) || ft == typeof(GameObject))
            {
                GameObject go;
                if (v.Type == JTokenType.String && ((string)v).StartsWith("/"))
                {
                    absolute.Add(((string)v, ft, null));
                    return null;
                }
                if (v.Type == JTokenType.String)
                {
                    var t = owner.trans.Find((string)v);
                    if (t == null) throw new Exception("no child at path " + v);
                    go = t.go;
                    if (ft != typeof(GameObject) && go.GetComponent(ft) == null && !ft.IsAbstract) Lifecycle.Add(go, ft, false);
                }
                else
                {
                    var d = (JObject)v;
                    var t = TypeOf(d, ft == typeof(GameObject) || ft.IsAbstract || typeof(Transform).IsAssignableFrom(ft) ? null : ft);
                    if (typeof(RectTransform) == ft) t = ft;
                    bool prefab = IsPrefabField(fieldName);
                    go = Make(fieldName, t, d, prefab ? null : owner, !prefab && owner.inScene);
                    if (prefab) Resources.FillTemplate(go);
                }
                return ft == typeof(GameObject) ? go : (object)go.GetComponent(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft))
            {
                if (v.Type == JTokenType.String) return Resources.Placeholder(ft, (string)v);
                var o = Resources.Placeholder(ft, fieldName);
                foreach (var p in ((JObject)v).Properties()) if (p.Name == "name") o.name = (string)p.Value; else SetField(o, p.Name, p.Value, owner);
                return o;
            }
            if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                var arr = (JArray)v;
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                for (int i = 0; i < arr.Count; i++)
                {
                    int n = absolute.Count, at = i;
                    list.Add(Convert(arr[i], et, fieldName + i, owner));
                    if (absolute.Count > n && absolute[n].set == null) absolute[n] = (absolute[n].path, absolute[n].type, o => list[at] = o);
                }
                if (!ft.IsArray) return list;
                var a = Array.CreateInstance(et, list.Count);
                list.CopyTo(a, 0);
                return a;
            }
            if (ft.IsEnum) return v.Type == JTokenType.String ? Enum.Parse(ft, (string)v, true) : Enum.ToObject(ft, (long)v);
            if (ft.IsPrimitive || ft == typeof(string) || ft == typeof(decimal)) return v.ToObject(ft);
            if (ft.IsValueType) return ToStruct(v, ft);
            if (v is JObject jo)
            {
                var inst = Serialized.New(ft);
                foreach (var p in jo.Properties()) SetField(inst, p.Name, p.Value, owner);
                return inst;
            }
            return v.ToObject(ft);
        }

        /// <summary>A struct from [x, y, z, w] (fields in declaration order) or from an object of field values.</summary>
        static object ToStruct(JToken v, Type t)
        {
            object s = Activator.CreateInstance(t);
            var fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
            if (t == typeof(Vector3) && v is JArray ja && ja.Count < 3) ja = new JArray(ja[0], ja[1], 0);
            if (v is JArray arr)
                for (int i = 0; i < arr.Count && i < fields.Length; i++) fields[i].SetValue(s, arr[i].ToObject(fields[i].FieldType));
            else foreach (var p in ((JObject)v).Properties())
                {
                    var f = Array.Find(fields, x => x.Name == p.Name);
                    if (f != null) f.SetValue(s, p.Value.ToObject(f.FieldType));
                }
            return s;
        }
    }
}
