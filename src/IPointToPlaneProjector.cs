/*
 * Projects an object onto a plane along a direction. distanceToPlane defaults to 0.002f, and as a
 * C# default it is filled in at each call site that omits it.
 */
using UnityEngine;

namespace TorlaNor
{
    public interface IPointToPlaneProjector
    {
        Vector3 GetProjectedPoint(GameObject obj, Vector3 direction, float distanceToPlane = 0.002f);
    }
}
