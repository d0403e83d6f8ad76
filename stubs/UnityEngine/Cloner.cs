// Part of a plain stand-in for the Unity engine, written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Instantiate: copies a hierarchy and its components' public and [SerializeField] fields (all fields of the engine's own), pointing references inside the copy at the copy.</summary>
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation, bool placed)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
                return CloneTree(go, parent, worldSpace, position, rotation, placed, null);
            if (original is Component c)
            {
                Object copy = null;
                CloneTree(c.gameObject, parent, worldSpace, position, rotation, placed, map => copy = map[c]);
                return copy;
            }
            return CloneAsset(original);
        }

        static GameObject CloneTree(GameObject original, Transform parent, bool worldSpace, Vector3 position, Quaternion rotation, bool placed, Action<Dictionary<Object, Object>> found)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var copy = CopyNode(original, map, pairs);
            foreach (var pair in pairs) CopyComponent(pair.Key, pair.Value, map);
            copy.name = original.name + "(Clone)";

            var t = copy.transform;
            var src = original.transform;
            if (!ReferenceEquals(parent, null)) t.SetParentSilently(parent);
            if (placed)
            {
                t.position = position;
                t.rotation = rotation;
            }
            else if (ReferenceEquals(parent, null) || worldSpace)
            {
                t.position = src.position;
                t.rotation = src.rotation;
            }
            if (!ReferenceEquals(parent, null))
            {
                if (parent.gameObject.isAsset) World.MarkAsset(copy, true);
            }
            if (found != null) found(map);
            World.SyncActivation(copy);
            return copy;
        }

        static GameObject CopyNode(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.SetActiveSilently(src.activeSelf);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                World.Attach(dst, nc);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (var child in src.transform.ChildList())
            {
                if (child.gameObject.destroyed) continue;
                var cc = CopyNode(child.gameObject, map, pairs);
                cc.transform.SetParentSilently(dst.transform);
            }
            return dst;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).SetEnabledSilently(b.enabled);
            CopyFields(src, dst, map, 0);
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(src.GetType()))
            {
                bool engine = f.DeclaringType.Assembly == typeof(Object).Assembly;
                var v = CopyValue(f.GetValue(src), map, engine, depth);
                if (!ReferenceEquals(v, Skip)) f.SetValue(dst, v);
            }
        }

        /// <summary>The fields Instantiate copies: public or [SerializeField] (all of the engine's own), not readonly or [NonSerialized].</summary>
        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] found;
            if (fieldCache.TryGetValue(type, out found)) return found;
            var list = new List<FieldInfo>();
            for (var k = type; k != null && k != typeof(object) && k != typeof(Object) && k != typeof(Component)
                 && k != typeof(Behaviour) && k != typeof(MonoBehaviour) && k != typeof(Transform) && k != typeof(GameObject); k = k.BaseType)
            {
                bool engine = k.Assembly == typeof(Object).Assembly;
                foreach (var f in k.GetFields(Declared))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) list.Add(f);
                }
            }
            found = list.ToArray();
            fieldCache[type] = found;
            return found;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool engine, int depth)
        {
            if (v == null) return null;
            var o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            var t = v.GetType();
            // Every value type is returned as is, so a custom struct is copied whole, even without
            // [Serializable] and including its private fields, and a delegate keeps pointing at
            // the original's targets. Unity serializes neither delegates nor structs lacking
            // [Serializable], so after Instantiate those fields hold what the new object's
            // constructor gave them.
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string || v is Delegate) return v;
            if (depth > 10) return engine ? v : Skip;
            if (t.IsArray)
            {
                var arr = (Array)v;
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Element(arr.GetValue(i), map, engine, depth), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) copy.Add(Element(e, map, engine, depth));
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                if (!engine) return Skip;
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) copy[Element(e.Key, map, engine, depth)] = Element(e.Value, map, engine, depth);
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract)
            {
                object copy;
                try { copy = Activator.CreateInstance(t, true); }
                catch (MissingMethodException) { copy = RuntimeHelpers.GetUninitializedObject(t); }
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return engine ? v : Skip;
        }

        static object Element(object e, Dictionary<Object, Object> map, bool engine, int depth)
        {
            var r = CopyValue(e, map, engine, depth + 1);
            return ReferenceEquals(r, Skip) ? e : r;
        }

        /// <summary>A copy of an asset (material, clip, text ...) named original + "(Clone)".</summary>
        static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is Material m) copy = new Material(m);
            else if (original is TextAsset ta) copy = new TextAsset(ta.text);
            else
            {
                copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
            }
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }
}
