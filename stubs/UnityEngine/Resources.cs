// Stands in for UnityEngine.Resources: objects the host registered, and data assets read from <ResourcesFolder>/<path>.json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        internal static void Register(string path, Object obj) => _loaded[path] = obj;
        internal static void Forget() => _loaded.Clear();

        public static Object Load(string path) => Load<Object>(path);
        public static T Load<T>(string path) where T : Object
        {
            if (_loaded.TryGetValue(path, out var known)) return known as T;
            var file = Path.Combine(EngineHost.ResourcesFolder, path + ".json");
            // Asking for the base Object type finds only objects the host registered, where
            // Unity's Resources.Load would also load the asset stored under that path.
            if (typeof(T) == typeof(Object) || !File.Exists(file)) return null;
            using (var doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                var asset = (T)Read(doc.RootElement, typeof(T));
                if (string.IsNullOrEmpty(asset.name)) asset.name = Path.GetFileName(path);
                return (T)(_loaded[path] = asset);
            }
        }

        // Fields by name, as the engine keeps them; a string for an engine object is a blank placeholder with that name.
        static object Read(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t == typeof(string)) return e.GetString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
            if (t.IsArray || typeof(IList).IsAssignableFrom(t))
            {
                var item = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                foreach (var x in e.EnumerateArray()) list.Add(Read(x, item));
                if (!t.IsArray) return list;
                var array = Array.CreateInstance(item, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            var obj = Activator.CreateInstance(t, true);
            if (e.ValueKind == JsonValueKind.String) { ((Object)obj).name = e.GetString(); return obj; }
            foreach (var p in e.EnumerateObject())
            {
                var f = Cloner.Fields(t).FirstOrDefault(x => x.Name == p.Name || x.Name == "<" + p.Name + ">k__BackingField");
                if (p.Name == "name" && obj is Object o) o.name = p.Value.GetString();
                else f?.SetValue(obj, Read(p.Value, f.FieldType));
            }
            return obj;
        }
    }
}
