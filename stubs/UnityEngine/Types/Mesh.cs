// Stand-in for the Unity engine: Mesh (real vertex lists, CombineMeshes concatenates), MeshFilter, CombineInstance.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
        public int subMeshIndex { get; set; }
    }

    public class Mesh : Object
    {
        /// <summary>
        /// Hands back the stored array itself; Unity's getter returns a fresh copy, so writes into
        /// it change nothing until the array is assigned back.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Bounds bounds { get; set; }

        public void Clear()
        {
            vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; normals = new Vector3[0];
            bounds = default;
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = default; return; }
            var b = new Bounds(vertices[0], Vector3.zero);
            foreach (var v in vertices) b.Encapsulate(v);
            bounds = b;
        }

        public void RecalculateNormals()
        {
            var n = new Vector3[vertices.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
                Vector3 f = Vector3.Cross(vertices[b] - vertices[a], vertices[c] - vertices[a]);
                n[a] += f; n[b] += f; n[c] += f;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }

        /// <summary>Concatenates the meshes, each vertex moved by its instance's transform.</summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            var verts = new List<Vector3>(); var tris = new List<int>(); var uvs = new List<Vector2>(); var cols = new List<Color>();
            foreach (var ci in combine)
            {
                if (ci.mesh == null) continue;
                int offset = verts.Count;
                foreach (var v in ci.mesh.vertices) verts.Add(ci.transform.MultiplyPoint3x4(v));
                foreach (var t in ci.mesh.triangles) tris.Add(t + offset);
                for (int i = 0; i < ci.mesh.vertices.Length; i++)
                {
                    uvs.Add(i < ci.mesh.uv.Length ? ci.mesh.uv[i] : Vector2.zero);
                    cols.Add(i < ci.mesh.colors.Length ? ci.mesh.colors[i] : Color.white);
                }
            }
            // Normals are left empty; Unity's CombineMeshes carries over the source normals,
            // transformed.
            vertices = verts.ToArray(); triangles = tris.ToArray(); uv = uvs.ToArray(); colors = cols.ToArray(); normals = new Vector3[0];
            RecalculateBounds();
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
