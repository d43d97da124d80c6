/*
 * Casts a ray from an origin along a direction within a layer mask and returns the Collider that
 * was hit.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IRaycastHitChecker
    {
        Collider CheckHit(Vector3 origin, Vector3 direction, ILayerMask layerMask);
    }
}
