/*
 * Moves an object at a given speed, either facing the player from an origin or facing front with a
 * rotation behaviour. It also starts or stops movement toward a new position and switches child
 * colliders on or off.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface ISurfacePositionInteraction
    {
        void SetPositionLookAtPlayer(float speed, Transform movingObject, Transform origin);
        void SetPositionLookFront(float speed, Transform movingObject, RotationBehaviour rotationBehaviour);
        void StartMoving(Vector3 newPosition);
        void StopMoving();
        void SetChildColliderActive(bool isEnabled);
    }
}
