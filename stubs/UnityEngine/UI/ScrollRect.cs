// Stand-in for uGUI's ScrollRect: moves its content under a drag (on the enabled axes, without
// elasticity or inertia), sets and reports the normalized position from the content's and the view's
// rects, and fires onValueChanged in LateUpdate whenever the content moved or either rect changed.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted = 0, Elastic = 1, Clamped = 2 }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        [SerializeField] MovementType m_MovementType = MovementType.Elastic;
        [SerializeField] RectTransform m_Viewport;

        readonly ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        Vector2 m_PointerStartLocalCursor;
        Vector2 m_ContentStartPosition;
        bool m_Dragging;
        Vector2 m_PrevPosition;
        Bounds m_PrevContentBounds;
        Bounds m_PrevViewBounds;

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
        public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
        public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } }

        RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

        Bounds ViewBounds()
        {
            var r = viewRect.rect;
            return new Bounds(r.center, r.size);
        }

        /// <summary>
        /// Gives only the raw content corners in view space. Unity's ScrollRect also pads content
        /// that is smaller than the view up to the view's size before it uses these bounds.
        /// </summary>
        Bounds ContentBounds()
        {
            if (m_Content == null) return new Bounds();
            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            var view = viewRect;
            var b = new Bounds(view.InverseTransformPoint(corners[0]), Vector3.zero);
            for (int i = 1; i < 4; i++) b.Encapsulate(view.InverseTransformPoint(corners[i]));
            return b;
        }

        float GetNormalizedPosition(int axis)
        {
            var content = ContentBounds();
            var view = ViewBounds();
            if (content.size[axis] <= view.size[axis]) return view.min[axis] > content.min[axis] ? 1f : 0f;
            return (view.min[axis] - content.min[axis]) / (content.size[axis] - view.size[axis]);
        }

        void SetNormalizedPosition(float value, int axis)
        {
            var content = ContentBounds();
            var view = ViewBounds();
            float hiddenLength = content.size[axis] - view.size[axis];
            float contentBoundsMinPosition = view.min[axis] - value * hiddenLength;
            float newLocalPosition = m_Content.localPosition[axis] + contentBoundsMinPosition - content.min[axis];
            Vector3 localPosition = m_Content.localPosition;
            if (Mathf.Abs(localPosition[axis] - newLocalPosition) > 0.01f)
            {
                localPosition[axis] = newLocalPosition;
                m_Content.localPosition = localPosition;
            }
        }

        /// <summary>
        /// Read-only in this stub. Unity's normalizedPosition also has a setter.
        /// </summary>
        public Vector2 normalizedPosition { get { return new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)); } }
        public float horizontalNormalizedPosition { get { return GetNormalizedPosition(0); } set { SetNormalizedPosition(value, 0); } }
        public float verticalNormalizedPosition { get { return GetNormalizedPosition(1); } set { SetNormalizedPosition(value, 1); } }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsActive() || m_Content == null) return;
            // Passes a null camera where Unity passes the event's pressEventCamera, so the cursor
            // is always mapped as on a screen-space overlay. Unity also ignores drags with a
            // non-left button, which this stub does not check.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, null, out m_PointerStartLocalCursor);
            m_ContentStartPosition = m_Content.anchoredPosition;
            m_Dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsActive()) return;
            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, null, out localCursor)) return;
            SetContentAnchoredPosition(m_ContentStartPosition + (localCursor - m_PointerStartLocalCursor));
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            m_Dragging = false;
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!m_Horizontal) position.x = m_Content.anchoredPosition.x;
            if (!m_Vertical) position.y = m_Content.anchoredPosition.y;
            if (position != m_Content.anchoredPosition) m_Content.anchoredPosition = position;
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null || viewRect == null) return;
            var contentBounds = ContentBounds();
            var viewBounds = ViewBounds();
            if (viewBounds != m_PrevViewBounds || contentBounds != m_PrevContentBounds || m_Content.anchoredPosition != m_PrevPosition)
            {
                m_OnValueChanged.Invoke(normalizedPosition);
                m_PrevPosition = m_Content.anchoredPosition;
                m_PrevContentBounds = contentBounds;
                m_PrevViewBounds = viewBounds;
            }
        }
    }
}
