/*
 * Finds a minimap source just in front of a pointer by testing a tiny sphere on the
 * "MinimapSource" layer, trigger colliders included, and returns the behaviour referenced by the
 * collider found. The sphere's centre is 0.02 units along forward, so a pointer at the origin
 * facing +z tests a 0.005-radius sphere at (0, 0, 0.02).
 */
using System.Linq;
using UnityEngine;

namespace TorlaNor
{
    public class MinimapSourceOverlapSphere : IMinimapSourceOverlapSphere
    {
        private const float OFFSET = 0.02f;
        private const float RADIUS = 0.005f;
        /// <summary>
        /// With one slot at most one collider is reported, so when several sources overlap the
        /// result depends on which one the physics query fills in.
        /// </summary>
        private readonly Collider[] hitColliders_ = new Collider[1]; //Reuse memory for OverlapSphereNonAlloc

        public IMinimapSourceBehaviour HitSource(Vector3 position, Vector3 forward)
        {
            var numColliders = Physics.OverlapSphereNonAlloc(
                position + (forward * OFFSET),
                RADIUS,
                hitColliders_,
                1 << LayerMask.NameToLayer("MinimapSource"),
                QueryTriggerInteraction.Collide);

            if (numColliders == 0)
            {
                return null;
            }
        
            var hitTransform = hitColliders_
                .Select(hitCollider => hitCollider.transform)
                .FirstOrDefault();

            if(hitTransform == null)
            {
                return null;
            }

            return hitTransform.GetComponent<MinimapSourceReferenceBehaviour>().Behaviour;
        }
    }
}
