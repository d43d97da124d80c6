/*
 * While the right mouse button is held, rotates the object by adding mouse movement to running
 * angles, storing each new angle in a short history and applying the average of that history
 * relative to the rotation captured in Start. Averaging makes the motion lag and ease.
 * ResetOrientation returns to that base rotation and empties the histories.
 */
using System.Collections.Generic;
using UnityEngine;

/// This script rotates a gameobject using the mouse
[AddComponentMenu("Camera-Control/Smooth Mouse Look")]
public class SmoothMouseLook : MonoBehaviour
{
    /// X and Y axes as enum
    private enum RotationAxes
    {
        /// <summary>
        /// Any other value reaches the default branch of Update, which rotates only around the left
        /// axis from Mouse Y.
        /// </summary>
        MouseXAndY = 0, MouseX = 1
    }

    [SerializeField] private RotationAxes axes = RotationAxes.MouseXAndY;
    [SerializeField] private float sensitivityX = 15F;
    [SerializeField] private float sensitivityY = 15F;

    [SerializeField] private float minimumX = -360F;
    [SerializeField] private float maximumX = 360F;

    [SerializeField] private float minimumY = -60F;
    [SerializeField] private float maximumY = 60F;

    /// <summary>
    /// History length: because an entry is removed once the count reaches this value, the lists
    /// hold at most one fewer, e.g. 20 means the last 19 angles are averaged.
    /// </summary>
    [SerializeField] private float frameCounter = 20;
    
    private float rotationX_ = 0F;
    private float rotationY_ = 0F;
    private float rotAverageX_ = 0F;
    private float rotAverageY_ = 0F;
    /// <summary>
    /// The histories store accumulated angles, not per-frame mouse movement.
    /// </summary>
    private List<float> rotArrayX_ = new List<float>();
    private List<float> rotArrayY_ = new List<float>();
    private Quaternion originalRotation_;
    
    /// <summary>
    /// Get the rigidbody
    /// </summary>
    private void Start()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        // Physics is kept from turning the body so it does not fight the rotation set here.
        if (rb)
            rb.freezeRotation = true;
        // Every rotation in Update is applied on top of this base.
        originalRotation_ = transform.localRotation;
    }

    /// <summary>
    /// Rotate the Camera depending on the Input mouse X and Y and right click
    /// </summary>
    private void Update()
    {
        // Mouse button 1 is the right button; while it is up, the histories and angles stay
        // untouched.
        if (!Input.GetMouseButton(1)) return;
        switch (axes)
        {
            case RotationAxes.MouseXAndY:
                // The averages are rebuilt from scratch each frame.
                rotAverageY_ = 0f;
                rotAverageX_ = 0f;

                rotationY_ += Input.GetAxis("Mouse Y") * sensitivityY;
                rotationX_ += Input.GetAxis("Mouse X") * sensitivityX;

                // In this mode the pitch is clamped before it is stored, so the history stays
                // within the limits, while yaw is not clamped.
                rotationY_ = ClampAngle(rotationY_, minimumY, maximumY);

                rotArrayY_.Add(rotationY_);
                rotArrayX_.Add(rotationX_);

                // Example with frameCounter 20: the 20th add makes the count 20, one entry is
                // removed and 19 remain.
                if (rotArrayY_.Count >= frameCounter)
                {
                    rotArrayY_.RemoveAt(0);
                }
                if (rotArrayX_.Count >= frameCounter)
                {
                    rotArrayX_.RemoveAt(0);
                }

                foreach (float item in rotArrayY_)
                {
                    rotAverageY_ += item;
                }
                foreach (float item in rotArrayX_)
                {
                    rotAverageX_ += item;
                }

                // Example: a history of 10, 20 and 30 averages to 20 degrees.
                rotAverageY_ /= rotArrayY_.Count;
                rotAverageX_ /= rotArrayX_.Count;

                // Averaged pitch turns about the left axis and averaged yaw about the up axis; yaw
                // is applied after the base rotation and pitch after yaw.
                Quaternion xQuaternion = Quaternion.AngleAxis(rotAverageY_, Vector3.left);
                Quaternion yQuaternion = Quaternion.AngleAxis(rotAverageX_, Vector3.up);

                transform.localRotation = originalRotation_ * yQuaternion * xQuaternion;
                break;
            case RotationAxes.MouseX:
                rotAverageX_ = 0f;
                rotationX_ += Input.GetAxis("Mouse X") * sensitivityX;

                rotArrayX_.Add(rotationX_);

                if (rotArrayX_.Count >= frameCounter)
                {
                    rotArrayX_.RemoveAt(0);
                }
                foreach (float item in rotArrayX_)
                {
                    rotAverageX_ += item;
                }
                rotAverageX_ /= rotArrayX_.Count;
                // Here the clamp applies to the average, so rotationX_ itself may keep growing
                // past the limits while the shown yaw stays capped.
                rotAverageX_ = ClampAngle(rotAverageX_, minimumX, maximumX);

                Quaternion yQuaternion_x = Quaternion.AngleAxis(rotAverageX_, Vector3.up);
                transform.localRotation = originalRotation_ * yQuaternion_x;
                break;
            default:
                rotAverageY_ = 0f;
                rotationY_ += Input.GetAxis("Mouse Y") * sensitivityY;

                rotArrayY_.Add(rotationY_);

                if (rotArrayY_.Count >= frameCounter)
                {
                    rotArrayY_.RemoveAt(0);
                }
                foreach (float item in rotArrayY_)
                {
                    rotAverageY_ += item;
                }
                rotAverageY_ /= rotArrayY_.Count;
                // As in the yaw-only branch, the clamp applies to the average rather than the
                // stored angle.
                rotAverageY_ = ClampAngle(rotAverageY_, minimumY, maximumY);

                Quaternion xQuaternion_y = Quaternion.AngleAxis(rotAverageY_, Vector3.left);
                transform.localRotation = originalRotation_ * xQuaternion_y;
                break;
        }
    }

    /// <summary>
    /// Reset orientation
    /// </summary>
    public void ResetOrientation()
    {
        // Resets to the rotation saved in Start, the base of all mouse rotation.
        transform.localRotation = originalRotation_;
        rotationX_ = 0;
        rotationY_ = 0;
        rotAverageX_ = 0;
        rotAverageY_ = 0;
        rotArrayX_.Clear();
        rotArrayY_.Clear();
    }

    /// <summary>
    /// Clamp Angle
    /// </summary>
    /// <param name="angle">Starting angle</param>
    /// <param name="min">Minimum angle</param>
    /// <param name="max">Maximum angle</param>
    /// <returns>An ANgle</returns>
    private static float ClampAngle(float angle, float min, float max)
    {
        // C# remainder keeps the sign of the angle, so -370 becomes -10 and 725 becomes 5 before
        // the clamp to min and max.
        angle %= 360f;
        if (angle >= -360F && angle <= 360F)
        {
            if (angle < -360F)
            {
                angle += 360F;
            }
            if (angle > 360F)
            {
                angle -= 360F;
            }
        }
        return Mathf.Clamp(angle, min, max);
    }
}
