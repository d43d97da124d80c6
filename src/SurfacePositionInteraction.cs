/*
 * Moves an object smoothly toward a target position. SetChildColliderActive sets the moving flag,
 * StartMoving stores the target, one of the two SetPosition methods then steps toward it each
 * frame with the rigidbody non-kinematic and still, and StopMoving makes the body kinematic and
 * clears the flag. The SetPosition methods do nothing before SetChildColliderActive is called or
 * after StopMoving.
 */
using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Class for MoveCanvas, MoveLever, CanvasMovingPanelBehaviour
    /// </summary>
    public class SurfacePositionInteraction : ISurfacePositionInteraction
    {
        private readonly Rigidbody rigidBody_;
        private readonly Transform parent_;
        private Collider[] childColliders_;
        private Vector3 newPosition_;
        private bool isMoving_;

        public SurfacePositionInteraction(Rigidbody rigidBody, Transform parent)
        {
            rigidBody_ = rigidBody;
            parent_ = parent;
        }

        public void SetPositionLookAtPlayer(float speed, Transform movingObject, Transform origin)
        {
            if (!isMoving_) return;
            
            SetNewPosition(speed, movingObject);
            // Looks along the vector from the origin to the object, so the panel faces away from
            // the origin.
            movingObject.rotation = Quaternion.LookRotation(movingObject.position - origin.position);
        }

        public void SetPositionLookFront(float speed, Transform movingObject, RotationBehaviour rotationBehaviour)
        {
            if (!isMoving_) return;
            
            SetNewPosition(speed, movingObject);
            // The rotation behaviour receives the target position, not the interpolated one.
            rotationBehaviour.UpdatePosition(newPosition_);
        }

        public void StartMoving(Vector3 newPosition)
        {
            newPosition_ = newPosition;
        }

        public void StopMoving()
        {
            rigidBody_.isKinematic = true;
            isMoving_ = false;
        }

        private void SetNewPosition(float speed, Transform transform)
        {
            // Example: speed 10 at 60 frames per second gives about 0.17, so each frame covers
            // about a sixth of the remaining gap; Vector3.Slerp clamps ratios above 1 and treats
            // positions as vectors from the world origin.
            float interpolationRatio = Time.deltaTime * speed;
            transform.position = Vector3.Slerp(transform.position, newPosition_, interpolationRatio);
            
            // Velocities are cleared each step so only this interpolation moves the body.
            rigidBody_.isKinematic = false;
            rigidBody_.velocity = Vector3.zero;
            rigidBody_.angularVelocity = Vector3.zero;
        }

        public void SetChildColliderActive(bool isEnabled)
        {
            // The flag is set whether colliders are being enabled or disabled.
            isMoving_ = true;
            
            // Colliders are looked up on each call, and the result includes the parent's own
            // collider, hence the check below.
            childColliders_ = parent_.GetComponentsInChildren<Collider>();

            foreach (Collider child in childColliders_)
            {
                // exclude for parent, timelineslider and minimapsource
                if (child.gameObject.GetInstanceID() == parent_.gameObject.GetInstanceID() ||
                    child.CompareTag("timelineSlider") ||
                    child.CompareTag("minimapSource") ||
                    child.gameObject.layer == 26)
                {
                    // Skipped colliders keep whatever enabled state they had.
                    continue;
                }

                child.enabled = isEnabled;
            }
        }
    }
}
