// Stand-in for Unity's UI (uGUI): Selectable, Button, Toggle, Slider and ScrollRect (drag, clamping, elastic return,
// normalized positions), kept plain: no navigation, transitions or inertia.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public virtual bool IsInteractable() => m_Interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        /// <summary>As Unity: a left click on an active, interactable button invokes onClick.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (!IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>Setting a new value invokes onValueChanged.</summary>
        public bool isOn
        {
            get => m_IsOn;
            // Unity's Toggle also notifies its ToggleGroup here, which can switch other toggles
            // off or keep this one on; this stub has no group, so setting isOn changes only this
            // toggle and always fires the event on a change.
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
        /// <summary>Clamped to minValue..maxValue; a change invokes onValueChanged.</summary>
        public virtual float value
        {
            get => m_Value;
            set
            {
                // Unity's Slider also rounds the value when wholeNumbers is set and moves its fill
                // and handle rects; this stub has neither, so the value is only clamped.
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == v) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>Content dragged inside the view rect (the viewport, or this object's rect). Positions are taken in the
    /// view rect's local space from the content's world offset. Clamped keeps the content over the view; Elastic lets it
    /// go while dragging and brings it back in LateUpdate over about <c>elasticity</c> seconds.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        [SerializeField] private MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] private float m_Elasticity = 0.1f;
        [SerializeField] private RectTransform m_Viewport;

        [NonSerialized] Vector2 pointerStart, contentStart;
        [NonSerialized] bool dragging;

        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }
        public MovementType movementType { get => m_MovementType; set => m_MovementType = value; }
        public float elasticity { get => m_Elasticity; set => m_Elasticity = value; }

        RectTransform viewRect => m_Viewport != null ? m_Viewport : transform as RectTransform;

        /// <summary>0 shows the content's left end, 1 its right end (Unity's rule, also when the content is smaller).</summary>
        public float horizontalNormalizedPosition
        {
            get => GetNormalized(0);
            set => SetNormalized(value, 0);
        }
        public float verticalNormalizedPosition
        {
            get => GetNormalized(1);
            set => SetNormalized(value, 1);
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out pointerStart);
            contentStart = m_Content.anchoredPosition;
            dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out var cursor);
            Vector2 position = contentStart + (cursor - pointerStart);
            Vector2 offset = CalculateOffset(position - m_Content.anchoredPosition);
            position += offset;
            if (m_MovementType == MovementType.Elastic)
            {
                // Past the edge the content follows the pointer less and less (Unity's rubber band).
                Vector2 view = viewRect.rect.size;
                if (offset.x != 0) position.x -= RubberDelta(offset.x, view.x);
                if (offset.y != 0) position.y -= RubberDelta(offset.y, view.y);
            }
            SetContentAnchoredPosition(position);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            dragging = false;
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!m_Horizontal) position.x = m_Content.anchoredPosition.x;
            if (!m_Vertical) position.y = m_Content.anchoredPosition.y;
            m_Content.anchoredPosition = position;
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null || dragging || m_MovementType == MovementType.Unrestricted) return;
            Vector2 offset = CalculateOffset(Vector2.zero);
            if (offset == Vector2.zero) return;
            // Unity eases the Elastic return with SmoothDamp over about elasticity seconds. This
            // stub instead moves a fixed share of the remaining offset each frame. That share is
            // unscaledDeltaTime divided by elasticity, capped at 1; for example, a frame of 0.05 s
            // with elasticity 0.1 moves half the gap. Clamped, or an elasticity of 0 or less,
            // snaps back at once.
            float k = m_MovementType == MovementType.Clamped || m_Elasticity <= 0 ? 1f : Mathf.Min(1f, Time.unscaledDeltaTime / m_Elasticity);
            SetContentAnchoredPosition(m_Content.anchoredPosition + offset * k);
        }

        static float RubberDelta(float overStretching, float viewSize)
            => (1 - 1 / (Mathf.Abs(overStretching) * 0.55f / Mathf.Max(viewSize, 1e-5f) + 1)) * viewSize * Mathf.Sign(overStretching);

        /// <summary>Content bounds (min, max) in the view rect's space; a content smaller than the view counts as the
        /// view's size, placed by its pivot, as Unity does.</summary>
        void Bounds(out Vector2 cMin, out Vector2 cMax, out Vector2 vMin, out Vector2 vMax)
        {
            var view = viewRect;
            var vr = view.rect;
            vMin = vr.min; vMax = vr.max;
            var cr = m_Content.rect;
            // Unity maps the content's corners through the view's world-to-local matrix; this stub
            // only subtracts world positions, so rotation or scale on the view or content is not
            // taken into account.
            Vector2 at = m_Content.position - view.position;
            cMin = at + cr.min; cMax = at + cr.max;
            for (int a = 0; a < 2; a++)
            {
                float excess = (vMax[a] - vMin[a]) - (cMax[a] - cMin[a]);
                if (excess <= 0) continue;
                float pivot = m_Content.pivot[a];
                cMin[a] -= excess * pivot;
                cMax[a] += excess * (1 - pivot);
            }
        }

        Vector2 CalculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted || m_Content == null) return offset;
            Bounds(out var cMin, out var cMax, out var vMin, out var vMax);
            cMin += delta; cMax += delta;
            if (m_Horizontal)
            {
                if (cMin.x > vMin.x) offset.x = vMin.x - cMin.x;
                else if (cMax.x < vMax.x) offset.x = vMax.x - cMax.x;
            }
            if (m_Vertical)
            {
                if (cMax.y < vMax.y) offset.y = vMax.y - cMax.y;
                else if (cMin.y > vMin.y) offset.y = vMin.y - cMin.y;
            }
            return offset;
        }

        float GetNormalized(int axis)
        {
            if (m_Content == null) return 0;
            Bounds(out var cMin, out var cMax, out var vMin, out var vMax);
            float hidden = (cMax[axis] - cMin[axis]) - (vMax[axis] - vMin[axis]);
            if (hidden <= 0) return vMin[axis] > cMin[axis] ? 1 : 0;
            return (vMin[axis] - cMin[axis]) / hidden;
        }

        void SetNormalized(float value, int axis)
        {
            if (m_Content == null) return;
            Bounds(out var cMin, out var cMax, out var vMin, out var vMax);
            float hidden = (cMax[axis] - cMin[axis]) - (vMax[axis] - vMin[axis]);
            float offset = vMin[axis] - value * hidden - cMin[axis];
            if (Mathf.Abs(offset) <= 0.01f) return;
            var p = m_Content.anchoredPosition;
            p[axis] += offset;
            m_Content.anchoredPosition = p;
        }
    }
}
