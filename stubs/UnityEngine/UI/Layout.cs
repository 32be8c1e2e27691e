// Stand-in for Unity's UI layout (Unity engine replacement): LayoutGroup with Unity's helpers for subclasses, GridLayoutGroup and AspectRatioFitter holding their values; no layout pass runs by itself.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the layout groups. The stand-in runs no layout pass (Unity's canvas rebuild); the methods a
    /// subclass overrides and the helpers it calls behave as Unity's, with the children aligned to the upper left.</summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        protected DrivenRectTransformTracker m_Tracker;

        readonly List<RectTransform> m_RectChildren = new List<RectTransform>();

        protected LayoutGroup() { }

        public RectOffset padding { get { return m_Padding; } set { SetProperty(ref m_Padding, value); } }

        protected RectTransform rectTransform { get { return RectTransformOf(); } }

        /// <summary>The active RectTransform children, collected by CalculateLayoutInputHorizontal.</summary>
        protected List<RectTransform> rectChildren { get { return m_RectChildren; } }

        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            RectTransform rt = rectTransform;
            for (int i = 0; i < rt.childCount; i++)
            {
                var child = rt.GetChild(i) as RectTransform;
                if (child == null || !child.gameObject.activeInHierarchy) continue;
                m_RectChildren.Add(child);
            }
            m_Tracker.Clear();
        }

        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        /// <summary>Where the children start on an axis: the left or top padding (upper-left alignment).</summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            return axis == 0 ? m_Padding.left : m_Padding.top;
        }

        /// <summary>Places a child on an axis at pos from the left (axis 0) or top (axis 1) edge, with the given size.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            m_Tracker.Add(this, rect, DrivenTransformProperties.Anchors | (axis == 0
                ? DrivenTransformProperties.AnchoredPositionX | DrivenTransformProperties.SizeDeltaX
                : DrivenTransformProperties.AnchoredPositionY | DrivenTransformProperties.SizeDeltaY));
            // RectTransform.SetInsetAndSizeFromParentEdge(axis == 0 ? Left : Top, pos, size), as Unity computes it.
            float anchor = axis == 0 ? 0f : 1f;
            Vector2 anchorMin = rect.anchorMin; anchorMin[axis] = anchor; rect.anchorMin = anchorMin;
            Vector2 anchorMax = rect.anchorMax; anchorMax[axis] = anchor; rect.anchorMax = anchorMax;
            Vector2 sizeDelta = rect.sizeDelta; sizeDelta[axis] = size; rect.sizeDelta = sizeDelta;
            Vector2 position = rect.anchoredPosition;
            position[axis] = axis == 0 ? pos + size * rect.pivot[axis] : -pos - size * (1f - rect.pivot[axis]);
            rect.anchoredPosition = position;
        }

        /// <summary>Unity keeps the totals for the parent's layout; nothing here reads them.</summary>
        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis) { }

        /// <summary>Sets a layout property (Unity would then mark the layout for a rebuild).</summary>
        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) return;
            currentValue = newValue;
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;

        public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }
        public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }

        // No layout pass runs in the stand-in: the grid holds its values and does not move its children.
        public override void CalculateLayoutInputVertical() { }
        public override void SetLayoutHorizontal() { }
        public override void SetLayoutVertical() { }
    }

    public class AspectRatioFitter : UIBehaviour
    {
        [SerializeField] float m_AspectRatio = 1f;

        public float aspectRatio { get { return m_AspectRatio; } set { m_AspectRatio = value; } }
    }
}
