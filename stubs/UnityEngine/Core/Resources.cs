// Stand-in for UnityEngine.Resources, ScriptableObject and TextAsset (Unity engine replacement). Data files live in
// src/Resources (copied beside the program; the setting GAME_RESOURCES may point elsewhere): a ScriptableObject is a
// JSON file (its "m_Script" names the class) populated into CreateInstance; a TextAsset is any other file. Missing
// art or prefabs load as blank placeholders of the asked type; placeholders.txt there says which type an untyped
// load of a missing path gives (default GameObject; a component type: a prefab whose root holds that component) and,
// in further columns, a missing prefab's tag and the component types that it does not hold (GetComponent on it gives
// no blank one of those) and the parts that it holds ([PATH:]Type(field=value;...),...: components with their inspector
// settings on its root or the child at PATH, or the settings of that object itself: GameObject(tag=...); a MeshFilter
// there holds a blank unit box mesh, as its art would); an empty NAME.prefab file lists a prefab for LoadAll (a blank
// placeholder named NAME). Its rows that begin with "@" give the events of missing clips and animator states
// (StandIn.AnimationEvents).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            StandIn.Engine.CallMessage(so, "Awake");
            StandIn.Engine.CallMessage(so, "OnEnable");
            return so;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static List<KeyValuePair<string, string>> placeholderTypes;
        static List<string[]> eventRows;

        /// <summary>The placeholders.txt rows of missing clips' and animator states' events ("@STATE", script, events).</summary>
        internal static List<string[]> EventRows { get { PlaceholderEntry("", 1); return eventRows; } }

        public static string Root
        {
            get { return Environment.GetEnvironmentVariable("GAME_RESOURCES") ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        /// <summary>Reads Unity-serialized fields (public fields and [SerializeField] private ones) from JSON.</summary>
        public class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsNotSerialized && !f.Name.Contains("<") && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
                            list.Add(f);
                return list;
            }
            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    contract.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.OverrideCreator = null;
                }
                return contract;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }

        public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        static string DataFile(string path)
        {
            string dir = FindDirectory(Path.GetDirectoryName(path.Replace('\\', '/')));
            string name = Path.GetFileName(path);
            if (dir == null) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta"));
        }

        /// <summary>A folder under Root, its names matched without regard to case, as Unity's Resources paths are.</summary>
        static string FindDirectory(string relative)
        {
            string dir = Root;
            foreach (var part in (relative ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Directory.Exists(dir)) return null;
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (dir == null) return null;
            }
            return Directory.Exists(dir) ? dir : null;
        }

        internal static Type TypeByName(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = a.GetType(name, false);
                if (t != null) return t;
            }
            return null;
        }

        static Object LoadData(string file, string path, Type asked)
        {
            // A prefab listed by an empty .prefab file (so that LoadAll finds it by name): a blank placeholder.
            if (file.EndsWith(".prefab")) return Placeholder(path, asked == null || asked == typeof(Object) ? typeof(GameObject) : asked);
            if (file.EndsWith(".json"))
            {
                string json = File.ReadAllText(file);
                JObject jo = null;
                try { jo = JObject.Parse(json); } catch (JsonException) { }
                Type type = asked;
                string script = (string)jo?["m_Script"];
                if (script != null && (asked == null || asked == typeof(Object) || asked.IsAssignableFrom(TypeByName(script) ?? typeof(object))))
                    type = TypeByName(script);
                if (jo != null && type != null && typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    var so = ScriptableObject.CreateInstance(type);
                    jo.Remove("m_Script");
                    JsonConvert.PopulateObject(jo.ToString(), so, JsonSettings);
                    StandIn.Cloner.ApplySerializedDefaults(so);
                    so.name = Path.GetFileNameWithoutExtension(file);
                    return so;
                }
            }
            if (asked != null && asked != typeof(Object) && asked != typeof(TextAsset)) return null;
            var ta = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            return ta;
        }

        static Type PlaceholderType(string path)
        {
            string kind = PlaceholderEntry(path, 1);
            if (kind == null) return typeof(GameObject);
            return TypeByName("UnityEngine." + kind) ?? TypeByName(kind) ?? typeof(GameObject);
        }

        /// <summary>Column `column` of the longest placeholders.txt entry that the path starts with (1: the asset kind,
        /// 2: a prefab's tag, 3: the component types that the prefab does not hold, which the code adds itself, 4: the
        /// parts that it holds), or null.</summary>
        static string PlaceholderEntry(string path, int column)
        {
            if (placeholderTypes == null)
            {
                placeholderTypes = new List<KeyValuePair<string, string>>();
                eventRows = new List<string[]>();
                string f = Path.Combine(Root, "placeholders.txt");
                if (File.Exists(f))
                    foreach (var line in File.ReadAllLines(f))
                    {
                        var parts = line.Split('\t');
                        if (line.StartsWith("@") && parts.Length >= 3) eventRows.Add(parts);
                        else if (parts.Length >= 2 && !line.StartsWith("#")) placeholderTypes.Add(new KeyValuePair<string, string>(parts[0], line.Substring(parts[0].Length + 1)));
                    }
                placeholderTypes = placeholderTypes.OrderByDescending(p => p.Key.Length).ToList();
            }
            foreach (var p in placeholderTypes)
                if (path.StartsWith(p.Key, StringComparison.OrdinalIgnoreCase))
                {
                    var columns = p.Value.Split('\t');
                    return column <= columns.Length ? columns[column - 1] : null;
                }
            return null;
        }

        /// <summary>A blank placeholder of the asked type for missing art or a missing prefab.</summary>
        static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                var go = GameObject.CreatePlaceholder(name, null, true);
                string tag = PlaceholderEntry(path, 2), absent = PlaceholderEntry(path, 3);
                if (!string.IsNullOrEmpty(tag)) go.tag = tag;
                if (!string.IsNullOrEmpty(absent)) go.absent = new HashSet<string>(absent.Split(','));
                foreach (var part in (PlaceholderEntry(path, 4) ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                {
                    // [PATH:]Type(settings): a part of the object at that path under the root (GameObject: the object itself).
                    int colon = part.IndexOf(':');
                    GameObject holder = colon < 0 ? go : go.transform.Find(part.Substring(0, colon)).gameObject;
                    var typeAndSettings = part.Substring(colon + 1).TrimEnd(')').Split('(');
                    object target = typeAndSettings[0] == "GameObject" ? holder
                        : holder.AddComponent(TypeByName(typeAndSettings[0]) ?? TypeByName("UnityEngine." + typeAndSettings[0]), false);
                    StandIn.Settings.Apply(target, holder.transform, typeAndSettings.Length > 1 ? typeAndSettings[1] : "");
                    // The references the settings leave empty are blank content (none for one they name: no stray blank).
                    if (target is Component added) StandIn.Cloner.FillReferences(added);
                    if (target is MeshFilter filter) filter.sharedMesh = BlankBox();
                }
                if (type == typeof(GameObject) || type == typeof(Object)) return go;
                return go.GetComponent(type);
            }
            if (type.IsAbstract || typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(TextAsset)) return null;
            if (type == typeof(Texture)) type = typeof(Texture2D);
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        /// <summary>The mesh of missing art: a unit box about the pivot (8 corners, 12 triangles).</summary>
        static Mesh BlankBox()
        {
            var box = new Mesh { name = "Box" };
            box.vertices = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)).ToArray();
            box.triangles = new[] { 0, 2, 6, 0, 6, 4, 1, 5, 7, 1, 7, 3, 0, 4, 5, 0, 5, 1, 2, 3, 7, 2, 7, 6, 0, 1, 3, 0, 3, 2, 4, 6, 7, 4, 7, 5 };
            return box;
        }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            string key = path + "|" + (systemTypeInstance?.FullName ?? "");
            if (cache.TryGetValue(key, out var hit) && hit) return hit;
            Object result;
            string file = DataFile(path);
            if (file != null) result = LoadData(file, path, systemTypeInstance);
            else if (systemTypeInstance == typeof(TextAsset) || (systemTypeInstance != null && typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))) result = null;
            else result = Placeholder(path, systemTypeInstance ?? PlaceholderType(path));
            // An untyped load of a prefab gives the prefab (whose root holds the component placeholders.txt names), as in Unity.
            if (systemTypeInstance == null && result is Component root) result = root.gameObject;
            if (result != null) cache[key] = result;
            return result;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = FindDirectory(path.Replace('\\', '/'));
            var found = new List<Object>();
            if (dir != null)
                foreach (var f in Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f))
                {
                    var o = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'), systemTypeInstance == typeof(Object) ? null : systemTypeInstance);
                    if (o != null && systemTypeInstance.IsInstanceOfType(o)) found.Add(o);
                }
            else
            {
                var o = Load(path, systemTypeInstance == typeof(Object) ? null : systemTypeInstance);
                if (o != null && systemTypeInstance.IsInstanceOfType(o)) found.Add(o);
            }
            return found.ToArray();
        }

        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Complete(); return op; }
    }
}
