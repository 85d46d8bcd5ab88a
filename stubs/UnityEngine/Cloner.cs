// Stands in for the engine's copying of objects (Instantiate) and its rule of which fields it keeps (serializes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Type[] Bases = { typeof(MonoBehaviour), typeof(Behaviour), typeof(Component), typeof(Object), typeof(ScriptableObject) };

        internal static Transform TransformOf(Object o) => o is GameObject g ? g.transform : (o as Component)?.transform;

        // A script's public and [SerializeField] fields; all of a stand-in type's own state; only of kept types.
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && !Bases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && Kept(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || t.Assembly == typeof(Object).Assembly))
                        yield return f;
        }

        static bool Kept(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && Kept(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Kept(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        // A GameObject (or a component's) is copied with its children; the copies awake together once all fields are set.
        internal static Object Clone(Object original)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var source = TransformOf(original);
            if (source == null)
            {
                map[original] = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, map[original], map);
                map[original].name = original.name + "(Clone)";
            }
            else
            {
                EngineHost.deferring++;
                try
                {
                    CopyTree(source.gameObject, null, map).name += "(Clone)";
                    foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray()) CopyFields(pair.Key, pair.Value, map);
                }
                finally { EngineHost.deferring--; }
                if (EngineHost.deferring == 0) Lifecycle.WakeAll(map.Values.OfType<GameObject>());
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyValues(src.transform);
            go.transform.SetParent(parent, false);
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
                if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
            }
            go.SetActive(src.activeSelf);
            foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        // Arrays, lists and [Serializable] classes are copied; references into the copied hierarchy point at the copies.
        static object Copy(object v, Dictionary<Object, Object> map)
        {
            // A null reference to a [Serializable] class stays null in the copy, while Unity's
            // copy holds a new default instance instead.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Copy(a.GetValue(i), map), i);
                return copy;
            }
            // The copy takes the value's runtime type, while Unity rebuilds a plain serialized
            // class as the field's declared type.
            var result = Activator.CreateInstance(v.GetType(), true);
            if (v is IList list) foreach (var item in list) ((IList)result).Add(Copy(item, map));
            else CopyFields(v, result, map);
            return result;
        }
    }
}
