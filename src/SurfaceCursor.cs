/*
 * Shows a touch cursor for each side, left and right, while an input device is inside a trigger
 * collider, and keeps that cursor on a plane. Trigger callbacks decide when a device starts or
 * stops driving a cursor. LateUpdate projects each tracked device onto the plane and sets the
 * cursor's depth, then hides a cursor once its device's MeshRenderer, or the collider, is
 * disabled. Each side tracks one device object and its MeshRenderer, and disabling a side clears
 * both.
 */
using UnityEngine;

namespace TorlaNor
{
    public class SurfaceCursor: ISurfaceCursor
    {
        public SurfaceCursor(
            IPointToPlaneProjector pointToPlaneProjector,
            IInputDevices inputDevices,
            GameObject leftTouchCursor,
            GameObject rightTouchCursor,
            Collider collider
        )
        {
            pointToPlaneProjector_ = pointToPlaneProjector;
            inputDevices_ = inputDevices;
            rightTouchCursor_ = rightTouchCursor;
            leftTouchCursor_ = leftTouchCursor;
            collider_ = collider;

            // Both cursor objects start inactive and untracked until a device enters.
            DisableBothCursors();
        }

        public void OnTriggerStay(Collider other)
        {
            var otherGameObject = other.gameObject;

            // Objects that are neither a left nor a right device are ignored.
            if (inputDevices_.IsLeft(otherGameObject))
            {
                EnableLeftDeviceCursor(otherGameObject);
            }
            else if (inputDevices_.IsRight(otherGameObject))
            {
                EnableRightDeviceCursor(otherGameObject);
            }
        }
        
        private void EnableLeftDeviceCursor(GameObject leftDevice)
        {
            // The renderer is fetched from the first left device seen and reused until
            // DisableLeftCursor clears it.
            if (leftDeviceHandleMeshRenderer_ == null)
            {
                leftDeviceHandleMeshRenderer_ = leftDevice.GetComponent<MeshRenderer>();
            }

            if (leftDeviceHandleGameObject_ != null || !leftDeviceHandleMeshRenderer_.enabled)
            {
                // Stop here, as left cursor is already enabled or the
                // device is not a renderable device (i.e. collider detection device)
                return; 
            }

            // Storing the device marks this cursor as enabled and gives LateUpdate the object to
            // follow.
            leftDeviceHandleGameObject_ = leftDevice;
            leftTouchCursor_.SetActive(true);
        }
        
        private void EnableRightDeviceCursor(GameObject rightDevice)
        {
            if (rightDeviceHandleMeshRenderer_ == null)
            {
                rightDeviceHandleMeshRenderer_ = rightDevice.GetComponent<MeshRenderer>();
            }

            if (rightDeviceHandleGameObject_ != null || !rightDeviceHandleMeshRenderer_.enabled)
            {
                // Stop here, as right cursor is already enabled or the
                // device is not a renderable device (i.e. collider detection device)
                return; 
            }

            rightDeviceHandleGameObject_ = rightDevice;
            rightTouchCursor_.SetActive(true);
        }

        public void OnTriggerExit(Collider other)
        {
            var otherGameObject = other.gameObject;

            if (inputDevices_.IsRight(otherGameObject))
            {
                DisableRightCursor();
            }
            else if (inputDevices_.IsLeft(otherGameObject))
            {
                DisableLeftCursor();
            }
        }

        public void LateUpdate(float distanceToPlane)
        {
            if (leftDeviceHandleGameObject_ != null)
            {
                // The projected point is written in world space, and then the local z is
                // overwritten. The cursor therefore always sits at local depth distanceToPlane;
                // for example, with 0.01 the local z becomes 0.01 whatever the projection gave.
                leftTouchCursor_.transform.position = pointToPlaneProjector_.GetProjectedPoint(leftDeviceHandleGameObject_, Vector3.forward, 0.002f);

                var leftTouchCursorLocalPosition = leftTouchCursor_.transform.localPosition;
                leftTouchCursorLocalPosition.z = distanceToPlane;
                leftTouchCursor_.transform.localPosition = leftTouchCursorLocalPosition;
            }

            if (rightDeviceHandleGameObject_ != null)
            {
                rightTouchCursor_.transform.position = pointToPlaneProjector_.GetProjectedPoint(rightDeviceHandleGameObject_, Vector3.forward, 0.002f);

                var rightTouchCursorLocalPosition = rightTouchCursor_.transform.localPosition;
                rightTouchCursorLocalPosition.z = distanceToPlane;
                rightTouchCursor_.transform.localPosition = rightTouchCursorLocalPosition;
            }

            // Checked after positioning, so a device whose renderer turned off this frame is moved
            // once more and then hidden.
            if (leftDeviceHandleMeshRenderer_ != null && !leftDeviceHandleMeshRenderer_.enabled)
            {
                DisableLeftCursor();
            }

            if (rightDeviceHandleMeshRenderer_ != null && !rightDeviceHandleMeshRenderer_.enabled)
            {
                DisableRightCursor();
            }

            // A disabled collider hides both cursors, regardless of which devices are tracked.
            if (!collider_.enabled)
            {
                DisableBothCursors();
            }
        }

        /// <summary>
        /// Clearing the cached renderer makes the next device on this side supply its own.
        /// </summary>
        private void DisableRightCursor()
        {
            rightTouchCursor_.SetActive(false);
            rightDeviceHandleGameObject_ = null;
            rightDeviceHandleMeshRenderer_ = null;
        }
        
        private void DisableLeftCursor()
        {
            leftTouchCursor_.SetActive(false);
            leftDeviceHandleGameObject_ = null;
            leftDeviceHandleMeshRenderer_ = null;
        }

        public void DisableBothCursors()
        {
            DisableRightCursor();
            DisableLeftCursor();
        }

        private readonly IPointToPlaneProjector pointToPlaneProjector_;
        private readonly IInputDevices inputDevices_;
        private readonly GameObject rightTouchCursor_;
        private readonly GameObject leftTouchCursor_;
        private readonly Collider collider_;

        private GameObject rightDeviceHandleGameObject_;
        private GameObject leftDeviceHandleGameObject_;

        private MeshRenderer rightDeviceHandleMeshRenderer_;
        private MeshRenderer leftDeviceHandleMeshRenderer_;
    }
}
