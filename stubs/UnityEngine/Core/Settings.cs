// Part of the Unity engine replacement: the inspector settings of scene and prefab content that is not in the
// repository (the host's scene rows, placeholders.txt's prefab parts), written "field=value;field=value".
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static class Settings
    {
        /// <summary>Sets each field or property named on a component or object: an enum by name, a number, bool or
        /// string, a vector "x,y,z" (or "x y z"; a Vector2 "x,y"); "null" leaves a reference empty; a GameObject or
        /// component reference names a child of `at` by path, or with a leading '/' another root's content (the camera
        /// whose audio a slider sets), an array of them the paths joined by '|'; "array.N.field" sets a field of the N-th entry of an array of inspector records
        /// (the array grows to hold it); a GameObject's isPlaceholder=false: it holds only the parts named, as scene or prefab
        /// content does (GetComponent of another type gives null, not a blank one).</summary>
        public static void Apply(object owner, Transform at, string settings)
        {
            foreach (var setting in settings.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = setting.Split('=');
                var path = kv[0].Split('.');
                object target = owner;
                for (int i = 0; i + 2 < path.Length && target != null; i += 2) target = Entry(target, path[i], int.Parse(path[i + 1]));
                if (target == null) continue;
                Type t = target.GetType();
                string name = path[path.Length - 1];
                var f = t.GetField(name) ?? (target is GameObject ? t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) : null);
                var p = f == null ? t.GetProperty(name) : null;
                var type = f != null ? f.FieldType : p?.PropertyType;
                if (type == null) continue;
                Type element = type.IsArray ? type.GetElementType() : null;
                object v = kv[1] == "null" ? null : type.IsEnum ? Enum.Parse(type, kv[1])
                    : type == typeof(Vector3) ? Vector(kv[1])
                    : type == typeof(Vector2) ? (Vector2)Vector(kv[1])
                    : IsReference(type) ? Reference(type, at, kv[1])
                    : element != null && IsReference(element) ? References(element, at, kv[1].Split('|'))
                    : Convert.ChangeType(kv[1], type, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
            }
        }

        static bool IsReference(Type type) { return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type); }

        /// <summary>The object at the path (a child of `at`, or with a leading '/' a root's content) or its component.</summary>
        static object Reference(Type type, Transform at, string path)
        {
            Transform found = path.StartsWith("/") ? GameObject.Find(path.Substring(1)).transform : at.Find(path);
            return type == typeof(GameObject) ? found.gameObject : (object)found.GetComponent(type);
        }

        static Array References(Type element, Transform at, string[] paths)
        {
            var array = Array.CreateInstance(element, paths.Length);
            for (int i = 0; i < paths.Length; i++) array.SetValue(Reference(element, at, paths[i]), i);
            return array;
        }

        static Vector3 Vector(string s)
        {
            var xyz = s.Split(',', ' ').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0);
        }

        /// <summary>The n-th record of the target's array field (made, and the array grown, as needed), or null.</summary>
        static object Entry(object target, string field, int n)
        {
            var f = target.GetType().GetField(field);
            if (f == null || !f.FieldType.IsArray) return null;
            Type element = f.FieldType.GetElementType();
            var array = (Array)f.GetValue(target);
            if (array == null || array.Length <= n)
            {
                var grown = Array.CreateInstance(element, n + 1);
                array?.CopyTo(grown, 0);
                f.SetValue(target, array = grown);
            }
            if (array.GetValue(n) == null) array.SetValue(Activator.CreateInstance(element), n);
            return array.GetValue(n);
        }
    }
}
