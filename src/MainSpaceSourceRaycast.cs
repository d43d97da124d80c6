/*
 * Casts an unbounded ray against a configured layer mask and returns the behaviour of the sound
 * source it strikes, provided the hit object carries the "soundsource" tag.
 */
using UnityEngine;

namespace TorlaNor
{
    public class MainSpaceSourceRaycast : IMainSpaceSourceRaycast
    {
        private readonly ILayerMask layerMask_;

        public MainSpaceSourceRaycast(ILayerMask layerMask)
        {
            layerMask_ = layerMask;
        }

        /// <summary>
        /// Return MainSpaceSource if gameobject was hit.
        /// </summary>
        public IMainSpaceSourceBehaviour HitSource(Vector3 position, Vector3 forward, out Vector3 hitPosition)
        {
            hitPosition = Vector3.zero;

            if (!Physics.Raycast(position, forward, out var hit, float.MaxValue, (int)layerMask_.RaycastLayerMask))
            {
                return null;
            }

            var hitTransform = hit.transform;
            var hitObject = hitTransform.gameObject;
            // The reported position is the hit object's transform position, not the ray's contact
            // point, and it is set even when the tag check below then returns null.
            hitPosition = hitTransform.position;

            if (!hitObject.CompareTag("soundsource"))
            {
                return null;
            }

            return hitTransform.GetComponent<MainSpaceSourceReference>().Behaviour;
        }
    }
}
