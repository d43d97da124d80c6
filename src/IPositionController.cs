/*
 * Moves an object to new positions, stops the movement, and switches colliders in its children on
 * or off.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IPositionController
    {
        void UpdatePosition(Vector3 newPosition);
        void UpdatePositionStop();
        void SetCollidersInChildren(bool active);
    }
}
