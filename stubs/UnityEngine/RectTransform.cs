// Stands in for UnityEngine.RectTransform: a rectangle laid out in its parent's rectangle by anchors, offsets and pivot.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector3 anchoredPosition3D { get; set; }
        public Vector2 anchoredPosition { get { return anchoredPosition3D; } set { anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z); } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
        }
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
        }

        Canvas RootCanvas => parent is RectTransform ? null : gameObject.GetComponent<Canvas>();

        // The root canvas covers the screen in canvas units; any other rectangle is sized from its parent's by its anchors.
        public Rect rect
        {
            get
            {
                var canvas = RootCanvas;
                // Every root canvas takes the screen's size here, whatever its render mode, while
                // in Unity a World Space canvas keeps the size set on its RectTransform.
                var size = canvas != null ? new Vector2(Screen.width, Screen.height) / canvas.scaleFactor
                    : Vector2.Scale(parent is RectTransform p ? p.rect.size : Vector2.zero, anchorMax - anchorMin) + sizeDelta;
                return new Rect(-Vector2.Scale(size, pivot), size);
            }
        }

        // Where anchoredPosition is measured from, in the parent's space: between the anchors, by the pivot.
        Vector3 AnchorReference()
        {
            if (!(parent is RectTransform p)) return Vector3.zero;
            var r = p.rect;
            Vector2 lo = r.min + Vector2.Scale(r.size, anchorMin), hi = r.min + Vector2.Scale(r.size, anchorMax);
            return lo + Vector2.Scale(hi - lo, pivot);
        }

        public override Vector3 localPosition
        {
            get { return RootCanvas != null ? base.localPosition : AnchorReference() + anchoredPosition3D; }
            set { if (RootCanvas != null) base.localPosition = value; else anchoredPosition3D = value - AnchorReference(); }
        }

        internal override void CopyValues(Transform from)
        {
            base.CopyValues(from);
            if (!(from is RectTransform r)) { localPosition = from.localPosition; return; }
            anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; anchoredPosition3D = r.anchoredPosition3D;
        }
    }
}
