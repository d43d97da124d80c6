using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class PointToPlaneProjector : IPointToPlaneProjector
    {
        private readonly GameObject plane_;

        public PointToPlaneProjector(GameObject plane)
        {
            plane_ = plane;
        }

        /// <summary>
        /// Returns the (closest point - normalized direction * distanceToPlane) projection point for object onto the assigned plane.
        /// The minimum distance to the actual plane can be specified with distanceToPlane, which is necessary to avoid raymarching
        /// stepping into the plane (so that no infinity loop is possible).
        /// </summary>
        public Vector3 GetProjectedPoint(GameObject obj, Vector3 direction, float distanceToPlane = 0.002f)
        {
            // The plane point is moved back along the direction by the given distance, so the
            // result stays that far short of the plane.
            Vector3 closestToPlaneCenter = obj.transform.position - (plane_.transform.position - direction * distanceToPlane);

            // Takes away only the part along the plane's forward normal, so the point moves
            // straight onto the shifted plane.
            var projectedPoint = Vector3.Project(closestToPlaneCenter, plane_.transform.forward.normalized);
            return obj.transform.position - projectedPoint;
        }
    }
}
