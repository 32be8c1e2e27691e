// Part of the Unity engine replacement: the inspector settings of scene and prefab content that is not in the
// repository (the host's scene rows, placeholders.txt's prefab parts), written "field=value;field=value".
using System;
using System.Globalization;

namespace UnityEngine.StandIn
{
    public static class Settings
    {
        /// <summary>Sets each field or property named: an enum by name, a number, bool or string; "null" leaves a reference
        /// empty; a component reference names a child of the component's object by path.</summary>
        public static void Apply(Component c, string settings)
        {
            Type t = c.GetType();
            foreach (var setting in settings.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = setting.Split('=');
                var f = t.GetField(kv[0]);
                var p = f == null ? t.GetProperty(kv[0]) : null;
                var type = f != null ? f.FieldType : p?.PropertyType;
                if (type == null) continue;
                object v = kv[1] == "null" ? null : type.IsEnum ? Enum.Parse(type, kv[1])
                    : typeof(Component).IsAssignableFrom(type) ? c.transform.Find(kv[1]).GetComponent(type)
                    : Convert.ChangeType(kv[1], type, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
            }
        }
    }
}
