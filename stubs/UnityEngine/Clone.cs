// Part of the stand-in for the Unity engine: Object.Instantiate (deep clone of a hierarchy, references remapped).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Copies an object or a whole hierarchy for Instantiate. Any original other than a GameObject
    /// or Component becomes a new instance with its serialized fields copied. Otherwise, CloneTree
    /// first rebuilds the GameObjects and blank components, recording each source-to-copy pair in a
    /// reference-keyed map. Then every component's serialized fields are filled through Value,
    /// which points references inside the tree at their copies, leaves outside Objects shared, and
    /// deep-copies arrays, lists, curves, events and serializable classes. The root is then named,
    /// posed and activated, and the copy of the passed object is returned.
    /// </summary>
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Instantiate(Object original, bool setPose, Vector3 pos, Quaternion rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            GameObject root = CloneTree(src, null, map);
            foreach (var kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map, 0);
            root.name = src.name + "(Clone)";
            Transform t = root.tr;
            t.lp = src.tr.position; t.lr = src.tr.rotation;
            if (setPose) { t.position = pos; t.rotation = rot; }
            Engine.ActivateTree(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false, src.tr is RectTransform);
            g.layer = src.layer; g.tag = src.tag;
            g.SetActiveRaw(src.activeSelf);
            map[src] = g; map[src.tr] = g.tr;
            if (parent != null) { g.tr.par = parent; parent.kids.Add(g.tr); }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform k in src.tr.kids) CloneTree(k.go, g.tr, map);
            return g;
        }

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> l;
            if (fieldCache.TryGetValue(type, out l)) return l;
            l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        l.Add(f);
            fieldCache[type] = l;
            return l;
        }

        // Which field types Unity's serializer keeps.
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Namespace == "UnityEngine");
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, Value(f.GetValue(src), map, depth));
        }

        static object Value(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is AnimationCurve) return ((AnimationCurve)v).Copy();
            if (v is UnityEventBase) return ((UnityEventBase)v).CloneWith(map);
            if (t.IsArray)
            {
                var a = (Array)v;
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (v is IList && t.IsGenericType)
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) r.Add(Value(x, map, depth + 1));
                return r;
            }
            if (t.Namespace == "UnityEngine" && t.IsValueType) return v;
            if (depth > 10 || !Serializable(t)) return t.IsValueType ? v : null;
            object copy = t.IsValueType ? v
                : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        internal static object Remap(object target, Dictionary<object, object> map)
        {
            object m;
            return target is Object && map.TryGetValue(target, out m) ? m : null;
        }
    }
}
