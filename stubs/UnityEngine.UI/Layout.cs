// Stand-in for Unity's UI (uGUI) auto layout: VerticalLayoutGroup, ContentSizeFitter, LayoutRebuilder, LayoutUtility
// (and UnityEngine.RectOffset for the padding). Plain rules: children keep their own sizes (no child size control or
// force-expand), laid out from the upper left; preferred sizes come from Text/Image estimates or a group's children.
// Groups and fitters apply themselves every frame (LateUpdate, as Unity's canvas update would) and on ForceRebuildLayoutImmediate.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        [SerializeField] private int m_Left, m_Right, m_Top, m_Bottom;

        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { m_Left = left; m_Right = right; m_Top = top; m_Bottom = bottom; }

        public int left { get => m_Left; set => m_Left = value; }
        public int right { get => m_Right; set => m_Right = value; }
        public int top { get => m_Top; set => m_Top = value; }
        public int bottom { get => m_Bottom; set => m_Bottom = value; }
        public int horizontal => m_Left + m_Right;
        public int vertical => m_Top + m_Bottom;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();

        public RectOffset padding { get => m_Padding; set => m_Padding = value; }
        protected RectTransform rectTransform => transform as RectTransform;

        /// <summary>Active children, in sibling order, as Unity's rectChildren.</summary>
        protected List<RectTransform> RectChildren()
        {
            var l = new List<RectTransform>();
            foreach (Transform c in transform)
                if (c is RectTransform r && c.gameObject.activeInHierarchy) l.Add(r);
            return l;
        }

        internal abstract float GetSize(int axis, bool preferred);
        internal abstract void Arrange();

        protected virtual void LateUpdate() => Arrange();
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        public float spacing { get => m_Spacing; set => m_Spacing = value; }

        internal abstract int Axis { get; }

        /// <summary>Along the axis: padding + children + spacing between them; across: padding + the largest child.</summary>
        internal override float GetSize(int axis, bool preferred)
        {
            var kids = RectChildren();
            float pad = axis == 0 ? m_Padding.horizontal : m_Padding.vertical, total = 0;
            foreach (var c in kids)
            {
                float s = c.rect.size[axis];
                total = axis == Axis ? total + s : Mathf.Max(total, s);
            }
            if (axis == Axis && kids.Count > 1) total += m_Spacing * (kids.Count - 1);
            return pad + total;
        }

        /// <summary>Places each active child at the upper left, one after the other along the axis.</summary>
        internal override void Arrange()
        {
            var r = rectTransform.rect;
            float pos = Axis == 0 ? m_Padding.left : m_Padding.top;
            foreach (var c in RectChildren())
            {
                Vector2 size = c.rect.size, pivot = c.pivot;
                float x = Axis == 0 ? pos : m_Padding.left, y = Axis == 1 ? pos : m_Padding.top;
                c.localPosition = new Vector3(r.xMin + x + size.x * pivot.x, r.yMax - y - size.y * (1 - pivot.y), c.localPosition.z);
                pos += size[Axis] + m_Spacing;
            }
        }
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        internal override int Axis => 1;
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }

        [SerializeField] protected FitMode m_HorizontalFit = FitMode.Unconstrained;
        [SerializeField] protected FitMode m_VerticalFit = FitMode.Unconstrained;

        public FitMode horizontalFit { get => m_HorizontalFit; set => m_HorizontalFit = value; }
        public FitMode verticalFit { get => m_VerticalFit; set => m_VerticalFit = value; }

        internal void Fit()
        {
            var rt = transform as RectTransform;
            for (int axis = 0; axis < 2; axis++)
            {
                var mode = axis == 0 ? m_HorizontalFit : m_VerticalFit;
                if (mode == FitMode.Unconstrained) continue;
                float s = mode == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis);
                rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, s);
            }
        }

        protected virtual void LateUpdate() => Fit();
    }

    public static class LayoutRebuilder
    {
        /// <summary>Lays out the subtree now: children first (their fitters and groups), then this object's fitter and group.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            foreach (Transform c in layoutRoot)
                if (c is RectTransform r && c.gameObject.activeInHierarchy) ForceRebuildLayoutImmediate(r);
            foreach (var f in layoutRoot.GetComponents<ContentSizeFitter>()) if (f.isActiveAndEnabled) f.Fit();
            foreach (var g in layoutRoot.GetComponents<LayoutGroup>()) if (g.isActiveAndEnabled) g.Arrange();
        }
    }

    public static class LayoutUtility
    {
        public static float GetMinSize(RectTransform rect, int axis) => GetSize(rect, axis, false);
        public static float GetPreferredSize(RectTransform rect, int axis) => GetSize(rect, axis, true);

        /// <summary>The largest value among the object's layout elements (0 without any): a group's children, a Text's
        /// estimated extent, an Image's sprite size. Text and Image have no minimum.</summary>
        static float GetSize(RectTransform rect, int axis, bool preferred)
        {
            float best = 0;
            foreach (var c in rect.GetComponents<Behaviour>())
            {
                if (!c.isActiveAndEnabled) continue;
                float v = 0;
                if (c is LayoutGroup g) v = g.GetSize(axis, preferred);
                else if (preferred && c is Text t) v = axis == 0 ? t.preferredWidth : t.preferredHeight;
                else if (preferred && c is Image i && i.overrideSprite != null) v = i.overrideSprite.rect.size[axis];
                best = Mathf.Max(best, v);
            }
            return best;
        }
    }
}
