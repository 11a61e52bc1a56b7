// Part of the Unity engine stand-in (not Unity's code): Instantiate. It copies a GameObject tree with its components
// and their serialized fields; references to objects inside the copied tree point into the copy, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component)) return original.CloneAsset();
            var srcGo = original is Component comp ? comp.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            bool asset = parent == null ? Runtime.creatingAssets : parent.root.gameObject.isAsset;
            var copy = CopyTree(srcGo, asset, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component src && !(src is Transform)) CopyFields(src, kv.Value, map, 0);
            var t = copy.transform;
            bool was = Runtime.deferAwake;
            Runtime.deferAwake = true;
            if (parent != null) t.SetParent(parent, false);
            else if (!asset) Runtime.roots.Add(copy);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            else if (parent != null && worldSpace) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
            Runtime.deferAwake = was;
            if (!was) Runtime.AwakenTree(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject CopyTree(GameObject src, bool asset, Dictionary<Object, Object> map)
        {
            var st = src.transform;
            var tr = (Transform)Activator.CreateInstance(st.GetType(), true);
            var go = new GameObject(src.name, asset, tr) { tag = src.tag, layer = src.layer };
            if (!src.activeSelf) SetActiveRaw(go, false);
            tr.localPosition = st.localPosition; tr.localRotation = st.localRotation; tr.localScale = st.localScale;
            if (st is RectTransform rs && tr is RectTransform rt)
            {
                rt.anchorMin = rs.anchorMin; rt.anchorMax = rs.anchorMax; rt.anchoredPosition = rs.anchoredPosition;
                rt.sizeDelta = rs.sizeDelta; rt.pivot = rs.pivot;
            }
            map[src] = go; map[st] = tr;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledRaw(b.enabled);
                go.AttachClone(nc);
                map[c] = nc;
            }
            foreach (var ch in st.children)
            {
                var cc = CopyTree(ch.gameObject, asset, map);
                cc.transform.SetParentRaw(tr);
            }
            return go;
        }

        static void SetActiveRaw(GameObject go, bool value) => typeof(GameObject).GetField("active", Fields).SetValue(go, value);

        // An engine object that Unity does not serialize (e.g. a UnityEvent's runtime listeners): the copy keeps its own.
        static readonly object Keep = new object();

        static bool EngineType(Type t) => t.Assembly == engine || t.Assembly.GetName().Name == "Plugins";

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = EngineType(t);
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && !Serializable(f.FieldType)) continue;
                    var v = CloneValue(f.GetValue(src), map, depth, engine);
                    if (v != Keep) f.SetValue(dst, v);
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !t.IsArray) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            // Any struct that is not an engine type counts as serializable here. Unity serializes
            // a custom struct only when it is marked [Serializable].
            if (t.IsValueType) return true;
            return t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        static object Element(object e, Dictionary<Object, Object> map, int depth, bool engine)
        {
            var c = CloneValue(e, map, depth + 1, engine);
            return c == Keep ? e : c;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth, bool engine)
        {
            // A null field of a serializable class type stays null in the copy. Unity's serializer
            // does not keep null for such fields and gives the copy a new instance instead.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (depth > 8) return null;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Element(a.GetValue(i), map, depth, engine), i);
                return na;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in list) nl.Add(Element(e, map, depth, engine));
                return nl;
            }
            if (t.IsValueType && !EngineType(t))
            {
                var box = RuntimeHelpers.GetObjectValue(v);
                CopyFields(v, box, map, depth + 1);
                return box;
            }
            if (t.IsValueType) return v;
            if (engine && !t.IsSerializable) return Keep;
            var copy = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
