using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Checks only for hits and returns the collider of the first hit.
    /// </summary>
    public class RaycastHitChecker : IRaycastHitChecker
    {
        /// <summary>
        /// Returns the first collider hit on an unbounded ray, or null on a miss.
        /// </summary>
        public Collider CheckHit(Vector3 origin, Vector3 direction, ILayerMask layerMask)
        {
            var hit = Physics.Raycast(
                origin,
                direction, out var raycastHit, float.MaxValue,
                (int)layerMask.RaycastLayerMask);

            return !hit ? null : raycastHit.collider;
        }
    }
}
