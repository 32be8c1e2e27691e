// Stand-in for UnityEngine.Mesh (Unity engine replacement): holds its vertex arrays (the getters hand out copies, as
// Unity's do); RecalculateNormals computes real area-weighted vertex normals from the triangles.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Holds vertex, UV and triangle arrays, cloned on every get and set; throws on triangle
    /// indices outside the vertices; and rebuilds normals by summing triangle cross products at
    /// each vertex.
    /// </summary>
    public sealed class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        Vector3[] norms = new Vector3[0];
        Vector2[] uvs = new Vector2[0];
        int[] tris = new int[0];

        public Mesh() { }

        internal Mesh Copy()
        {
            return new Mesh { name = name, verts = verts, norms = norms, uvs = uvs, tris = tris };
        }

        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
        public int[] triangles
        {
            get { return (int[])tris.Clone(); }
            set
            {
                int[] t = value ?? new int[0];
                foreach (int i in t)
                    if (i < 0 || i >= verts.Length) throw new ArgumentException("Mesh.triangles: some indices are referencing out of bounds vertices.");
                tris = (int[])t.Clone();
            }
        }

        public void RecalculateNormals()
        {
            var n = new Vector3[verts.Length];
            for (int i = 0; i + 2 < tris.Length; i += 3)
            {
                int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                Vector3 face = Vector3.Cross(verts[b] - verts[a], verts[c] - verts[a]);
                n[a] += face; n[b] += face; n[c] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            norms = n;
        }
    }
}
