/*
 * Unity helpers for placing a transform from spherical coordinates and forcing a UI Text to
 * rebuild immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UnityComponentExtensions
{
    public static void FromPolar(this Transform transform, Transform referencePoint,
        TorlaNor.Core.SphericalCoordinates sphericalCoordinates, float distanceScaling)
    {
        // The object starts straight ahead at the scaled distance, with rotation reset. Elevation
        // is then applied around world x before azimuth around world y, so the tilt happens before
        // the swing.
        transform.localPosition = new Vector3(0, 0, sphericalCoordinates.Distance * distanceScaling);
        transform.rotation = Quaternion.identity;
        transform.RotateAround(referencePoint.position, Vector3.right, -sphericalCoordinates.Elevation);
        transform.RotateAround(referencePoint.position, Vector3.up, sphericalCoordinates.Azimuth);
    }

    public static void SetTextAndForceRefresh(this Text text, string textString)
    {
        text.text = textString;
        // Invalidating the cached generator and dirtying the vertices makes the new text be
        // regenerated for the next render.
        text.cachedTextGenerator.Invalidate();
        text.SetVerticesDirty();
    }
}
