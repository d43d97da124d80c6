/*
 * Treats the main space as a collision target recognised by the "mainSpace" tag. Call forwards an
 * interaction only when the node collider contains the incoming collision, and it passes a reused
 * info object that names this instance as its collision.
 */
using UnityEngine;

namespace TorlaNor
{
    public class MainSpaceInteractionCollision : IMainSpaceInteractionCollision, IInteractionCollision
    {
        private const string TAG = "mainSpace";

        private readonly INodeColliderBehaviour nodeColliderBehaviour_;

        private readonly InteractionInfo interactionInfo_;

        public MainSpaceInteractionCollision(INodeColliderBehaviour nodeColliderBehaviour)
        {
            nodeColliderBehaviour_ = nodeColliderBehaviour;

            // Reused on every Call; only InputDevicePhysics changes between calls.
            interactionInfo_ = new InteractionInfo
            {
                InteractionCollision = this,
            };
        }

        public bool IsCollider(string tag)
        {
            return tag == TAG;
        }

        public bool IsCollider(object obj)
        {
            // Lookup by object is not supported, so any call throws.
            throw new System.NotSupportedException();
        }

        public void Call(System.Func<InteractionInfo, NodeTransition.Policy> func, InteractionInfo interactionInfo)
        {
            interactionInfo_.InputDevicePhysics = interactionInfo.InputDevicePhysics;

            if (nodeColliderBehaviour_.Contains(interactionInfo.InteractionCollision))
            {
                // The returned transition policy is discarded.
                func.Invoke(interactionInfo_);
            }
        }
    }
}
