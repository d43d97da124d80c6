/*
 * Orbits the object around the world origin: dragging with the right mouse button changes yaw and
 * pitch starting from the initial rotation, the scroll wheel changes the distance, and each
 * LateUpdate places the object that distance behind the origin along its own view direction, so it
 * always faces the origin.
 */
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Component for the PlayerRig/CameraRig/FadeObject/DomeSelector prefab
    /// </summary>
    public class SphereMouseLook : MonoBehaviour
    {
        [SerializeField]
        private float xSpeed = 100.0f;

        [SerializeField]
        private float ySpeed = 100.0f;

        [SerializeField]
        private float yMinLimit = -90;
        [SerializeField]
        private float yMaxLimit = 90;

        [SerializeField]
        private float distanceMin = 1f;
        [SerializeField]
        private float distanceMax = 30f;

        private float distance_ = 0.0f;
        private float rotationX_ = 0.0f;
        private float rotationY_ = 0.0f;

        private Quaternion rotation_;

        private Vector3 negDistance_;
        private Vector3 position_;
        private readonly Vector3 zeroPoint_ = Vector3.zero;
        
        private void Start()
        {
            Vector3 angles = transform.eulerAngles;
            // Euler y seeds the yaw and Euler x the pitch.
            rotationX_ = angles.y;
            rotationY_ = angles.x;
        }

        private void LateUpdate()
        {
            if(Input.GetMouseButton(1)) 
            {
                rotationX_ += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                // Subtracting makes upward mouse motion tilt the view up, as a positive Euler x
                // tilts down.
                rotationY_ -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
                rotationY_ = ClampAngle(rotationY_, yMinLimit, yMaxLimit);
            }
            // distance_ starts at zero, so the first frame clamps it up to distanceMin; a scroll
            // of 0.1 brings it 0.5 closer.
            distance_ = Mathf.Clamp(distance_ - Input.GetAxis("Mouse ScrollWheel") * 5, distanceMin, distanceMax);

            rotation_ = Quaternion.Euler(rotationY_, rotationX_, 0);
            negDistance_ = new Vector3(0.0f, 0.0f, -distance_);
            // The point (0, 0, -distance) rotated by the view rotation lies straight behind the
            // origin, so the object's forward points at it.
            position_ = rotation_ * negDistance_ + zeroPoint_;

            transform.rotation = rotation_;
            transform.position = position_;
        }

        private static float ClampAngle(float angle,float min, float max)
        {
            // Only one wrap of 360 is applied before the angle is clamped to the limits.
            if (angle < -360F) angle += 360F;
            if (angle > 360F) angle -= 360F;
            return Mathf.Clamp(angle, min, max);
        }
    }
}
