// Stand-in for the Unity engine: which fields Unity serializes, and Instantiate's deep copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialized
    {
        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();
        internal static readonly Assembly StubAssembly = typeof(Object).Assembly;

        internal static bool IsStubType(Type t) => t.Assembly == StubAssembly;

        /// <summary>Fields Unity would serialize: public or [SerializeField], not static/readonly/const/[NonSerialized], base classes too.
        /// allFields: every instance field (the engine's own components, whose native state Unity copies whole).</summary>
        internal static List<FieldInfo> Fields(Type type, bool allFields = false)
        {
            if (!allFields && cache.TryGetValue(type, out var l)) return l;
            l = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (allFields ? typeof(Delegate).IsAssignableFrom(f.FieldType) : !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!allFields && !IsSerializableType(f.FieldType)) continue;
                    l.Add(f);
                }
            if (!allFields) cache[type] = l;
            return l;
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableElement(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsPointer) return false;
            if (t.IsValueType) return t.IsSerializable || IsStubType(t);
            return t.IsSerializable && !t.IsGenericTypeDefinition && t.Namespace?.StartsWith("System") != true;
        }
        static bool IsSerializableElement(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(t);

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
    }

    /// <summary>Instantiate: copies a hierarchy (or a single object); references inside the copied hierarchy point to the copies.</summary>
    internal static class Clone
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Serialized.New(original.GetType());
                var m = new Dictionary<Object, Object> { [original] = copy };
                CopyFields(original, copy, m, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var newRoot = CopyTree(srcGo, map);
            foreach (var kv in map)
                if (kv.Key is Component sc && !(sc is Transform))
                    CopyFields(sc, kv.Value, map, Serialized.IsStubType(sc.GetType()));
            newRoot.name = srcGo.name + "(Clone)";
            var t = newRoot.trans;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation; }
            else if (worldPositionStays && parent != null)
            {
                t.position = srcGo.trans.position;
                t.rotation = srcGo.trans.rotation;
            }
            var all = new List<GameObject>();
            foreach (var v in map.Values) if (v is GameObject g) all.Add(g);
            foreach (var g in all) g.inScene = true;
            foreach (var g in all) World.Register(g);
            foreach (var g in all)
                foreach (var c in g.components) if (c is MonoBehaviour mb) World.behaviours.Add(mb);
            if (!Lifecycle.deferredMode) Lifecycle.RefreshTree(newRoot);
            else foreach (var g in all) Lifecycle.deferred.Add(g);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false, src.trans is RectTransform) { tag = src.tag, layer = src.layer };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            var st = src.trans; var t = go.trans;
            t.localPos = st.localPos; t.localRot = st.localRot; t.localScl = st.localScl;
            if (st is RectTransform sr) ((RectTransform)t).CopyRectFrom(sr);
            map[st] = t;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Serialized.New(c.GetType());
                nc.go = go;
                if (c is Behaviour b) ((Behaviour)nc).enabledFlag = b.enabledFlag;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var ch in st.children)
            {
                var cg = CopyTree(ch.go, map);
                cg.trans.parentT = t;
                t.children.Add(cg.trans);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool all)
        {
            foreach (var f in Serialized.Fields(src.GetType(), all))
            {
                var v = f.GetValue(src);
                if (CopyValue(v, f.FieldType, map, out var nv)) f.SetValue(dst, nv);
            }
        }

        /// <summary>The copy of a serialized value; false when the value is not copied (the new object keeps its own).</summary>
        static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = v;
            // A null string, array, List or plain serializable class stays null in the copy here,
            // while Unity's serializer does not keep null for these and its clone gets an empty
            // string, an empty collection or a new default instance.
            if (v == null) return true;
            if (v is Object o) { result = o != null && map.TryGetValue(o, out var n) ? n : v; return true; }
            var vt = v.GetType();
            if (v is string || vt.IsPrimitive || vt.IsEnum) return true;
            if (v is Delegate) return false;
            if (vt.IsValueType) return true;
            if (v is Array arr)
            {
                var et = vt.GetElementType();
                var na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++) if (CopyValue(arr.GetValue(i), et, map, out var e)) na.SetValue(e, i);
                result = na;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = vt.GetGenericArguments()[0];
                if (typeof(Delegate).IsAssignableFrom(et)) return false;
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)v) nl.Add(CopyValue(e, et, map, out var ne) ? ne : null);
                result = nl;
                return true;
            }
            if (!Serialized.IsSerializableType(vt)) return false;
            var copy = Serialized.New(vt);
            // Nested plain-class values are copied here with no depth limit, while Unity's
            // serializer stops at ten levels of nesting for such fields.
            CopyFields(v, copy, map, Serialized.IsStubType(vt));
            result = copy;
            return true;
        }
    }
}
