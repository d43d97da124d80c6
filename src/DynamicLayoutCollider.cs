/*
 * Keeps a BoxCollider and an outline object sized to a UI element that grows with its layout
 * group. Each frame, Update compares sizeDelta with the last seen value and acts only on a change.
 * A horizontal layout group resizes the width; any other group resizes the height. The collider's
 * center moves to half the new size, so the box runs from the local origin in the positive
 * direction. The outline takes the same position and scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class DynamicLayoutCollider : MonoBehaviour
    {
        [SerializeField] private Transform outline;

        private const float HEIGHT_OFFSET = 280;
        private const float WIDTH_OFFSET = 216;
        private LayoutGroup layoutGroup_;
        private BoxCollider collider_;

        /// <summary>
        /// Starts at zero, so the first frame with a non-zero sizeDelta triggers a resize.
        /// </summary>
        private Vector2 lastSizeDelta_;
        private RectTransform rectTransform_;

        private void Awake()
        {
            rectTransform_ = GetComponent<RectTransform>();
            collider_ = GetComponent<BoxCollider>();
            layoutGroup_ = GetComponent<LayoutGroup>();
        }

        private void Update()
        {
            if (rectTransform_.sizeDelta == lastSizeDelta_)
            {
                return;
            }

            if (layoutGroup_ is HorizontalLayoutGroup)
            {
                UpdateHorizontalSize();
            }
            else
            {
                UpdateVerticalSize();
            }
            
            // Stored only after resizing, so an unchanged size is skipped on later frames.
            lastSizeDelta_ = rectTransform_.sizeDelta;
        }

        private void UpdateHorizontalSize()
        {
            var colliderSize = collider_.size;

            // Abs is needed because sizeDelta is negative when the rect is smaller than its anchor
            // span. For example, a width of -100 gives 100 + 216 = 316, with the center at x 158.
            colliderSize.x = Mathf.Abs(rectTransform_.sizeDelta.x) + WIDTH_OFFSET;
            collider_.size = colliderSize;

            var colliderCenter = collider_.center;

            colliderCenter.x = colliderSize.x / 2;
            collider_.center = colliderCenter;
            outline.localPosition = colliderCenter;
            outline.localScale = colliderSize;
        }

        private void UpdateVerticalSize()
        {
            var colliderSize = collider_.size;

            colliderSize.y = Mathf.Abs(rectTransform_.sizeDelta.y) + HEIGHT_OFFSET;
            collider_.size = colliderSize;

            var colliderCenter = collider_.center;

            colliderCenter.y = colliderSize.y / 2;
            collider_.center = colliderCenter;
            outline.localPosition = colliderCenter;
            outline.localScale = colliderSize;
        }
    }
}
