// Stand-in for UnityEngine's renderers and MeshFilter (Unity engine replacement): Renderer, MeshRenderer,
// SkinnedMeshRenderer, TrailRenderer, LineRenderer. They hold their materials and enabled state; nothing is drawn.
// As in Unity, reading material/materials gives this renderer its own copies of the shared materials (made once);
// a renderer whose art is missing has one empty material slot, so its material is a new blank Material.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool enabledFlag = true;
        [SerializeField] Material[] shared = new Material[1];
        // Which slots hold this renderer's own instance (not serialized: a clone made by Instantiate makes its own).
        bool[] owned;
        Dictionary<string, Color> propertyColors;

        public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set
            {
                if (shared.Length == 0) SetShared(new Material[1]);
                var m = (Material[])shared.Clone();
                m[0] = value;
                shared = m;
                if (owned != null && owned.Length == m.Length) owned[0] = false;
            }
        }

        public Material material
        {
            get
            {
                if (shared.Length == 0) SetShared(new Material[1]);
                return Instance(0);
            }
            set { sharedMaterial = value; }
        }

        public Material[] materials
        {
            get
            {
                var result = new Material[shared.Length];
                for (int i = 0; i < shared.Length; i++) result[i] = Instance(i);
                return result;
            }
            set { SetShared(value == null ? new Material[0] : (Material[])value.Clone()); }
        }

        /// <summary>A unit box at the transform, scaled by its world scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            propertyColors = properties == null ? null : new Dictionary<string, Color>(properties.colors);
        }

        void SetShared(Material[] m)
        {
            shared = m;
            owned = new bool[m.Length];
        }

        Material Instance(int i)
        {
            if (owned == null || owned.Length != shared.Length)
            {
                var o = new bool[shared.Length];
                if (owned != null) Array.Copy(owned, o, Math.Min(owned.Length, o.Length));
                owned = o;
            }
            if (owned[i] && shared[i]) return shared[i];
            Material source = shared[i];
            Material inst = source ? new Material(source) { name = source.name + " (Instance)" } : new Material(Shader.Find("Standard")) { name = "Default-Material (Instance)" };
            var m = (Material[])shared.Clone();
            m[i] = inst;
            shared = m;
            owned[i] = true;
            return inst;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer { }

    public sealed class MeshFilter : Component
    {
        [SerializeField] Mesh meshRef;
        bool ownedMesh;

        public Mesh sharedMesh { get { return meshRef; } set { meshRef = value; ownedMesh = false; } }

        /// <summary>This filter's own copy of the shared mesh (made on first access), or a new empty mesh.</summary>
        public Mesh mesh
        {
            get
            {
                if (ownedMesh && meshRef) return meshRef;
                meshRef = meshRef ? meshRef.Copy() : new Mesh();
                if (!meshRef.name.EndsWith(" Instance")) meshRef.name += " Instance";
                ownedMesh = true;
                return meshRef;
            }
            set { meshRef = value; ownedMesh = true; }
        }
    }
}
