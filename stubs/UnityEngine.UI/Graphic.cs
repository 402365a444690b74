// Stand-in for Unity's UI (uGUI): UIVertex, VertexHelper, Graphic, MaskableGraphic, mesh modifiers (BaseMeshEffect, Shadow),
// GraphicRaycaster and ICanvasRaycastFilter. Nothing is drawn: a Graphic rebuilds its mesh into a VertexHelper that keeps
// vertices and triangles, runs every IMeshModifier on its GameObject, and keeps the result for reading (LastMesh).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}

namespace UnityEngine.UI
{
    [Serializable]
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public Vector2 uv2;
        public Vector2 uv3;

        public static UIVertex simpleVert = new UIVertex
        {
            position = Vector3.zero,
            normal = Vector3.back,
            tangent = new Vector4(1f, 0f, 0f, -1f),
            color = new Color32(255, 255, 255, 255),
        };
    }

    /// <summary>The mesh being built: a list of vertices and a list of triangle indices, as Unity's VertexHelper.</summary>
    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount => verts.Count;
        public int currentIndexCount => indices.Count;

        /// <summary>Not Unity API: the vertices and triangle indices kept (for tests and the host).</summary>
        public IReadOnlyList<UIVertex> Vertices => verts;
        public IReadOnlyList<int> Indices => indices;

        public void Clear() { verts.Clear(); indices.Clear(); }
        public void Dispose() => Clear();

        public void PopulateUIVertex(ref UIVertex vertex, int i) => vertex = verts[i];
        public void SetUIVertex(UIVertex vertex, int i) => verts[i] = vertex;

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            var v = UIVertex.simpleVert;
            v.position = position; v.color = color; v.uv0 = uv0;
            verts.Add(v);
        }
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = currentVertCount;
            for (int i = 0; i < 4; i++) AddVert(verts[i]);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        /// <summary>Appends the vertices and the indices as given (Unity does not offset them either).</summary>
        public void AddUIVertexStream(List<UIVertex> verts, List<int> indices)
        {
            if (verts != null) this.verts.AddRange(verts);
            if (indices != null) this.indices.AddRange(indices);
        }

        /// <summary>Appends a flat triangle list: every three vertices make one triangle.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            if (verts == null) return;
            int start = currentVertCount;
            this.verts.AddRange(verts);
            for (int i = 0; i < verts.Count; i++) indices.Add(start + i);
        }

        /// <summary>Fills <paramref name="stream"/> with one vertex per index (a flat triangle list).</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            if (stream == null) return;
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }
    }

    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper verts);
    }

    /// <summary>Base of every UI visual. Dirty marks make the next read of LastMesh rebuild it (lazily, deterministic).</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        readonly VertexHelper mesh = new VertexHelper();
        [NonSerialized] bool vertsDirty = true;
        [NonSerialized] Rect builtRect;

        public static Material defaultGraphicMaterial => s_DefaultUI ??= new Material(Shader.Find("UI/Default"));
        public virtual Material defaultMaterial => defaultGraphicMaterial;
        public virtual Material material
        {
            get => m_Material != null ? m_Material : defaultMaterial;
            set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); }
        }

        public virtual Color color
        {
            get => m_Color;
            set { if (m_Color == value) return; m_Color = value; SetVerticesDirty(); }
        }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetAllDirty() { SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetVerticesDirty() => vertsDirty = true;
        public virtual void SetMaterialDirty() { }

        protected override void OnEnable() { base.OnEnable(); SetAllDirty(); }

        /// <summary>Not Unity API: the mesh of the last rebuild, rebuilt first if something made it dirty or the rect
        /// changed size since (Unity rebuilds at its canvas update; here the read does it, so the result is the same).</summary>
        public VertexHelper LastMesh => vertsDirty || (rectTransform != null && rectTransform.rect != builtRect) ? Rebuild() : mesh;

        /// <summary>Not Unity API: rebuilds the mesh now, as Unity's canvas update does: OnPopulateMesh, then the
        /// ModifyMesh of every IMeshModifier on this GameObject in component order.</summary>
        public VertexHelper Rebuild()
        {
            vertsDirty = false;
            var r = rectTransform;
            if (r != null) builtRect = r.rect;
            if (r != null && builtRect.width >= 0 && builtRect.height >= 0) OnPopulateMesh(mesh);
            else mesh.Clear();
            foreach (var m in GetComponents<IMeshModifier>()) m.ModifyMesh(mesh);
            return mesh;
        }

        /// <summary>Default mesh: one quad over the rect in this Graphic's color.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            AddQuad(vh, rectTransform.rect, color, new Vector4(0, 0, 1, 1));
        }

        internal static void AddQuad(VertexHelper vh, Rect r, Color32 c, Vector4 uv)
        {
            int s = vh.currentVertCount;
            vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(uv.x, uv.y));
            vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(uv.x, uv.w));
            vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(uv.z, uv.w));
            vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(uv.z, uv.y));
            vh.AddTriangle(s, s + 1, s + 2);
            vh.AddTriangle(s + 2, s + 3, s);
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;
        public bool maskable { get => m_Maskable; set => m_Maskable = value; }
    }

    /// <summary>Only kept as a component that can be switched on and off (no raycasting runs here).</summary>
    public class GraphicRaycaster : UIBehaviour { }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        Graphic m_Graphic;
        protected Graphic graphic => m_Graphic != null ? m_Graphic : (m_Graphic = GetComponent<Graphic>());

        protected override void OnEnable() { base.OnEnable(); if (graphic != null) graphic.SetVerticesDirty(); }
        protected override void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); base.OnDisable(); }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    /// <summary>Adds a copy of every vertex moved by effectDistance in effectColor, under the original (Unity's Shadow).</summary>
    public class Shadow : BaseMeshEffect
    {
        const float kMaxEffectDistance = 600f;

        [SerializeField] private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
        [SerializeField] private Vector2 m_EffectDistance = new Vector2(1f, -1f);
        [SerializeField] private bool m_UseGraphicAlpha = true;

        protected Shadow() { }

        public Color effectColor
        {
            get => m_EffectColor;
            set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); }
        }
        public Vector2 effectDistance
        {
            get => m_EffectDistance;
            set
            {
                value.x = Mathf.Clamp(value.x, -kMaxEffectDistance, kMaxEffectDistance);
                value.y = Mathf.Clamp(value.y, -kMaxEffectDistance, kMaxEffectDistance);
                if (m_EffectDistance == value) return;
                m_EffectDistance = value;
                if (graphic != null) graphic.SetVerticesDirty();
            }
        }
        public bool useGraphicAlpha
        {
            get => m_UseGraphicAlpha;
            set { m_UseGraphicAlpha = value; if (graphic != null) graphic.SetVerticesDirty(); }
        }

        /// <summary>Appends a copy of verts[start..end) and turns the originals into the shadow: moved by (x, y), in color.</summary>
        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            int needed = verts.Count + end - start;
            if (verts.Capacity < needed) verts.Capacity = needed;
            for (int i = start; i < end; ++i)
            {
                UIVertex vt = verts[i];
                verts.Add(vt);
                Vector3 v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                var c = color;
                if (m_UseGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255);
                vt.color = c;
                verts[i] = vt;
            }
        }

        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
            => ApplyShadowZeroAlloc(verts, color, start, end, x, y);

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            var output = new List<UIVertex>();
            vh.GetUIVertexStream(output);
            ApplyShadow(output, effectColor, 0, output.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(output);
        }
    }
}
