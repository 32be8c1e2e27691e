// Stand-in for UnityEngine's Material, Shader and MaterialPropertyBlock (Unity engine replacement): materials keep
// the values set on them in dictionaries by property name; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> byName = new Dictionary<string, Shader>();

        Shader() { }

        /// <summary>The shader of that name (the same instance for the same name); shaders are art, so any name is found.</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            // Unity's Shader.Find gives null for a name it has no shader for. This stub always
            // makes and keeps a shader for any name, and it also replaces a kept shader that has
            // since been destroyed.
            if (!byName.TryGetValue(name, out var s) || !s)
            {
                s = new Shader { name = name };
                byName[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        Material() { shader = Shader.Find("Standard"); }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
            foreach (var kv in source.scales) scales[kv.Key] = kv.Value;
            foreach (var kv in source.offsets) offsets[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        internal Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out var v) ? v : Color.white; }
        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
        internal Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out var v) ? v : null; }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color value) { colors[name] = value; }
    }
}
