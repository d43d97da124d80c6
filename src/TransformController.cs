/*
 * Places an object by spherical coordinates around a reference transform, and scales an optional
 * panel and collider with distance. Both scales interpolate between serialized min and max values
 * by the normalised distance.
 */
namespace TorlaNor
{
    using UnityEngine;

    public class TransformController : MonoBehaviour
    {
        [SerializeField] private Transform guiPanelTransform;
        [SerializeField] private Transform colliderTransform;
        [SerializeField] private Vector2 minMaxPanelScale = Vector2.one;
        [SerializeField] private Vector2 minMaxColliderScale = Vector2.one;
        [SerializeField] private float distanceScaling = 0.025f;


        public void SetPosition(Transform reference, Core.SphericalCoordinates sphericalCoordinates)
        {
            transform.FromPolar(reference, sphericalCoordinates, distanceScaling);
            SetPanelScale(sphericalCoordinates.Distance);
            SetColliderScale(sphericalCoordinates.Distance);
        }

        /// <summary>
        /// Cartesian input is converted to spherical coordinates and then takes the same path.
        /// </summary>
        public void SetPosition(Transform reference, Vector3 cartesian)
        {
            SetPosition(reference, new Core.SphericalCoordinates(cartesian));
        }

        private void SetPanelScale(float distance)
        {
            // Unity's null check lets either transform be left unassigned, in which case that
            // scaling step is skipped.
            if (!guiPanelTransform) return;
            // Mathf.Lerp clamps its t to 0..1, e.g. min 1, max 3 and t 0.5 give 2.
            var scale = Mathf.Lerp(minMaxPanelScale.x, minMaxPanelScale.y, Core.SphericalCoordinates.NormalizeDistance(distance));
            guiPanelTransform.localScale = new Vector3(scale, scale, scale);
        }

        private void SetColliderScale(float distance)
        {
            if (!colliderTransform) return;
            var zFreeScale = Mathf.Lerp(minMaxColliderScale.x, minMaxColliderScale.y, Core.SphericalCoordinates.NormalizeDistance(distance));
            // Only x and y scale with distance; z stays 1.
            colliderTransform.localScale = new Vector3(zFreeScale, zFreeScale, 1.0f);
        }
    }
}
