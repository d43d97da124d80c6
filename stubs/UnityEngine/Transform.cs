// Stand-in for Unity's Transform hierarchy and RectTransform: own code, written from the
// project's callers. Every GameObject's transform is a RectTransform here, so UI casts hold.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each transform's local position, rotation and scale with links to its parent and
    /// children, and works out world values by chaining the parents' matrices and rotations;
    /// RectTransform adds a rectangle built from sizeDelta and pivot.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children_ = new List<Transform>();
        private Transform parent_;
        private Vector3 localPosition_;
        private Quaternion localRotation_ = Quaternion.identity;
        private Vector3 localScale_ = Vector3.one;

        public bool hasChanged { get; set; } = true;

        public Transform parent
        {
            get { return parent_; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parent_ == null ? this : parent_.root; }
        }

        public int childCount { get { return children_.Count; } }

        public Transform GetChild(int index)
        {
            return children_[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children_.ToArray().GetEnumerator();
        }

        public void SetAsLastSibling()
        {
            if (parent_ != null)
            {
                parent_.children_.Remove(this);
                parent_.children_.Add(this);
            }
        }

        public Transform Find(string childName)
        {
            // Only direct children whose name matches exactly are searched here, unlike Unity,
            // which also follows paths such as "a/b" down the hierarchy.
            return children_.Find(c => c.name == childName);
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            var wasActive = gameObject_ != null && gameObject_.activeInHierarchy;
            parent_?.children_.Remove(this);
            parent_ = newParent;
            parent_?.children_.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            hasChanged = true;
            if (gameObject_ != null && wasActive != gameObject_.activeInHierarchy)
            {
                PlayerLoop.Refresh(gameObject_);
            }
        }

        public Vector3 localPosition
        {
            get { return localPosition_; }
            set { localPosition_ = value; hasChanged = true; }
        }

        public Quaternion localRotation
        {
            get { return localRotation_; }
            set { localRotation_ = value; hasChanged = true; }
        }

        public Vector3 localScale
        {
            get { return localScale_; }
            set { localScale_ = value; hasChanged = true; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation_.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parent_ == null ? localPosition_ : parent_.TransformPoint(localPosition_); }
            set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation_ : parent_.rotation * localRotation_; }
            set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            get { return parent_ == null ? localScale_ : Vector3.Scale(parent_.lossyScale, localScale_); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                var local = Matrix4x4.TRS(localPosition_, localRotation_, localScale_);
                return parent_ == null ? local : parent_.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return localToWorldMatrix.MultiplyPoint3x4(point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return worldToLocalMatrix.MultiplyPoint3x4(point);
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Vector3 worldPosition)
        {
            LookAt(worldPosition, Vector3.up);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var direction = worldPosition - position;
            if (direction != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(direction, worldUp);
            }
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition_ = other.localPosition_;
            localRotation_ = other.localRotation_;
            localScale_ = other.localScale_;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            // This stub simply gives localPosition's x and y, ignoring the anchors and the
            // parent's rectangle, unlike Unity, which measures from the anchor reference point.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Rect rect
        {
            // The size here is sizeDelta alone, unlike Unity, which adds the parent's size times
            // the span between anchorMin and anchorMax.
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        /// <summary>Bottom left, top left, top right, bottom right, in world space.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform rectTransform)
            {
                sizeDelta = rectTransform.sizeDelta;
                pivot = rectTransform.pivot;
                anchorMin = rectTransform.anchorMin;
                anchorMax = rectTransform.anchorMax;
            }
        }
    }
}
