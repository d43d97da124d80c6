/*
 * Casts from a position along a forward vector and returns the source behaviour that was hit; as a
 * C# out parameter, hitPosition must be assigned before any return, even when nothing is hit.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IMainSpaceSourceRaycast
    {
        IMainSpaceSourceBehaviour HitSource(Vector3 position, Vector3 forward, out Vector3 hitPosition);
    }
}
