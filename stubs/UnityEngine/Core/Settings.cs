// Part of the Unity engine replacement: the inspector settings of scene and prefab content that is not in the
// repository (the host's scene rows, placeholders.txt's prefab parts), written "field=value;field=value".
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine.StandIn
{
    public static class Settings
    {
        /// <summary>Sets each field or property named on a component or object: an enum by name, a number, bool or
        /// string, a Vector3 "x y z"; "null" leaves a reference empty; a component reference names a child of `at` by path,
        /// or with a leading '/' another root's content (the camera whose audio a slider sets).</summary>
        public static void Apply(object target, Transform at, string settings)
        {
            Type t = target.GetType();
            foreach (var setting in settings.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = setting.Split('=');
                var f = t.GetField(kv[0]);
                var p = f == null ? t.GetProperty(kv[0]) : null;
                var type = f != null ? f.FieldType : p?.PropertyType;
                if (type == null) continue;
                object v = kv[1] == "null" ? null : type.IsEnum ? Enum.Parse(type, kv[1])
                    : typeof(Component).IsAssignableFrom(type) ? (kv[1].StartsWith("/") ? GameObject.Find(kv[1].Substring(1)).transform : at.Find(kv[1])).GetComponent(type)
                    : type == typeof(Vector3) ? Vector(kv[1])
                    : Convert.ChangeType(kv[1], type, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(target, v); else p.SetValue(target, v);
            }
        }

        static Vector3 Vector(string s)
        {
            var xyz = s.Split(' ').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
    }
}
