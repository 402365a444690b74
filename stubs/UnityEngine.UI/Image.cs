// Stand-in for Unity's UI (uGUI): Image and Text. Meshes are computed, not drawn: an Image is one quad over its rect with
// the sprite's outer UVs; a Text is one quad per visible character on a plain fixed-advance layout (see Text.CharWidth).
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ICanvasRaycastFilter
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Type m_Type = Type.Simple;
        [SerializeField] private float m_FillAmount = 1f;
        [System.NonSerialized] private Sprite m_OverrideSprite;

        public Sprite sprite
        {
            get => m_Sprite;
            set { if (m_Sprite == value) return; m_Sprite = value; SetAllDirty(); }
        }
        public Sprite overrideSprite
        {
            get => m_OverrideSprite != null ? m_OverrideSprite : sprite;
            set { if (m_OverrideSprite == value) return; m_OverrideSprite = value; SetAllDirty(); }
        }
        /// <summary>Kept for the code that reads it; every type is meshed as a simple quad here.</summary>
        public Type type { get => m_Type; set { if (m_Type == value) return; m_Type = value; SetVerticesDirty(); } }
        /// <summary>Kept (clamped to 0..1) for the code that reads it; the mesh is not cut by it.</summary>
        public float fillAmount
        {
            get => m_FillAmount;
            set { value = Mathf.Clamp01(value); if (m_FillAmount == value) return; m_FillAmount = value; SetVerticesDirty(); }
        }

        /// <summary>Sizes the rect to the sprite's pixel size, as Unity does at 100 reference pixels per unit.</summary>
        public void SetNativeSize()
        {
            var s = overrideSprite;
            if (s == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
            SetAllDirty();
        }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            var s = overrideSprite;
            if (s == null) { base.OnPopulateMesh(toFill); return; }
            toFill.Clear();
            AddQuad(toFill, rectTransform.rect, color, Sprites.DataUtility.GetOuterUV(s));
        }
    }

    public class Text : MaskableGraphic
    {
        static readonly Regex Tags = new Regex("</?(b|i|color|size|material|quad)(=[^>]*)?>");

        [SerializeField] protected string m_Text = "";
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private bool m_RichText = true;

        public virtual string text
        {
            get => m_Text;
            set { value ??= ""; if (m_Text == value) return; m_Text = value; SetVerticesDirty(); }
        }
        public int fontSize { get => m_FontSize; set { if (m_FontSize == value) return; m_FontSize = value; SetVerticesDirty(); } }
        public bool supportRichText { get => m_RichText; set { m_RichText = value; SetVerticesDirty(); } }

        /// <summary>Plain estimate: the widest line (see CharWidth).</summary>
        public virtual float preferredWidth
        {
            get
            {
                float best = 0;
                foreach (var line in VisibleText().Split('\n'))
                {
                    float w = 0;
                    foreach (char c in line) w += CharWidth(c);
                    best = Mathf.Max(best, w);
                }
                return best;
            }
        }
        /// <summary>Plain estimate: one fontSize per line.</summary>
        public virtual float preferredHeight => m_Text.Length == 0 ? 0 : VisibleText().Split('\n').Length * m_FontSize;

        /// <summary>Advance of one character: a full fontSize for CJK and other wide characters, half of it otherwise.</summary>
        float CharWidth(char c) => c >= 0x2E80 ? m_FontSize : m_FontSize * 0.5f;

        string VisibleText() => m_RichText ? Tags.Replace(m_Text, "") : m_Text;

        /// <summary>One quad per non-blank character, lines from the rect's top-left corner downwards.</summary>
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            var r = rectTransform.rect;
            float x = r.xMin, y = r.yMax;
            foreach (char c in VisibleText())
            {
                if (c == '\n') { x = r.xMin; y -= m_FontSize; continue; }
                float w = CharWidth(c);
                if (!char.IsWhiteSpace(c)) AddQuad(toFill, new Rect(x, y - m_FontSize, w, m_FontSize), color, new Vector4(0, 0, 1, 1));
                x += w;
            }
        }
    }
}
