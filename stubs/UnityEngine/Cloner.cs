// Stand-in for the Unity engine (UnityEngine): Instantiate, a copy of an object tree. As in the
// engine, a script's public and [SerializeField] fields are copied and references inside the tree
// point at the copy; other fields keep their initial values. An animator's state machine behaviours are
// copied with it, as each animator has its own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static Transform TransformOf(Object o)
        {
            var go = o as GameObject; if (go != null) return go.transform;
            var c = o as Component; return c != null ? c.transform : null;
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                // An object that is not a game object or a component, such as a
                // StateMachineBehaviour, gets every instance field copied here, private
                // non-serialized ones included, where Unity copies only its serialized fields and
                // leaves the rest at their initial values.
                CopyFields(original, copy, null, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var added = new List<Component>();
            GameObject root = CopyTree(srcGo.transform, map, added);
            root.name = srcGo.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, false);
            Engine.BeginDeferred();
            try
            {
                if (parent != null) root.transform.SetParent(parent, worldPositionStays);
                foreach (var c in added) Engine.ComponentAddedFromClone(c);
            }
            finally { Engine.EndDeferred(); }
            return (Object)map[original];
        }

        static GameObject CopyTree(Transform src, Dictionary<object, object> map, List<Component> added)
        {
            GameObject s = src.gameObject;
            var go = new GameObject(s.name);
            go.layer = s.layer; go.tag = s.tag;
            if (!s.activeSelf) go.SetActive(false);
            if (src is RectTransform) go.AddComponent<RectTransform>();
            Transform t = go.transform;
            t.localPosition = src.localPosition; t.localRotation = src.localRotation; t.localScale = src.localScale;
            if (src is RectTransform) CopyFields(src, t, null, true);
            map[s] = go; map[src] = t;
            foreach (var c in s.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = go.AddComponentInternal(c.GetType());
                if (c is Behaviour) ((Behaviour)nc).SetEnabledSilently(((Behaviour)c).enabled);
                map[c] = nc; added.Add(nc);
            }
            foreach (var ch in src.children)
            {
                if (ch.destroyed) continue;
                GameObject cg = CopyTree(ch, map, added);
                cg.transform.parentInternal = t;
                t.children.Add(cg.transform);
                cg.MoveToScene(go.scene);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, bool all)
        {
            for (Type type = src.GetType(); type != null && type != typeof(Object) && type != typeof(Component)
                 && type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type != typeof(Transform); type = type.BaseType)
            {
                bool engineType = all || type.Assembly == typeof(Object).Assembly;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engineType && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            var o = v as Object;
            if (o is StateMachineBehaviour) return Clone(o, null, false);
            if (o != null) { object m; return map != null && map.TryGetValue(o, out m) ? m : v; }
            var ev = v as Events.UnityEventBase;
            if (ev != null)
            {
                var ne = (Events.UnityEventBase)Activator.CreateInstance(t);
                foreach (var call in ev.persistent) ne.AddPersistentListener((Object)CopyValue(call.Key, map, depth + 1), call.Value);
                return ne;
            }
            if (depth > 7) return v;
            var arr = v as Array;
            if (arr != null)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object n = Activator.CreateInstance(t, true);
                for (Type tt = t; tt != null && tt != typeof(object); tt = tt.BaseType)
                    foreach (var f in tt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                            f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            // A Dictionary or a class not marked [Serializable] is handed back as is, so the
            // clone's field points at the original's instance; Unity does not serialize such
            // fields, and its clone keeps the value its own field initializer gives.
            return v;
        }
    }
}
