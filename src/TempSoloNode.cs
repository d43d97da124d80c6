/*
 * Solos a source only while the grip is held on it. Grip down raycasts from the device and calls
 * CompareSetSolo(true) on a hit, keeping the value it returns. Grip up calls CompareSetSolo(false)
 * only when that value was true, and then clears the source. AttachTo selects this node whenever
 * the parent reports a trigger release.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class TempSoloNode : IInteractable
    {
        private readonly IInteractionNode node_;

        public TempSoloNode(
            IMainSpaceSourceRaycast mainSpaceSourceRaycast,
            IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
            IMainSpaceSourceBehaviour mainSpaceSourceBehaviour = null;
            // The value CompareSetSolo(true) returned on the last hit; the solo is only undone on
            // release when it is true.
            var tempSolo = false;

            node_.GripDownPressed += (info) =>
            {
                var position = info.InputDevicePhysics.Position;
                var forwardVector = info.InputDevicePhysics.ForwardVector;

                mainSpaceSourceBehaviour =
                    mainSpaceSourceRaycast.HitSource(position, forwardVector, out var hitPosition);

                if (mainSpaceSourceBehaviour == null)
                {
                    // A miss leaves the source null, so the grip release also passes without
                    // touching solo.
                    return NodeTransition.Policy.Pass;
                }

                tempSolo = mainSpaceSourceBehaviour.CompareSetSolo(true);
                return NodeTransition.Policy.Block;
            };

            node_.GripUpPressed += (info) =>
            {
                if (mainSpaceSourceBehaviour == null)
                {
                    return NodeTransition.Policy.Pass;
                }

                if (tempSolo)
                {
                    mainSpaceSourceBehaviour.CompareSetSolo(false);
                }

                mainSpaceSourceBehaviour = null;
                return NodeTransition.Policy.Release;
            };
        }

        public void AttachTo(IInteractionParent interactionParent)
        {
            var select = interactionParent.AddChild(node_);

            // Every trigger release on the parent runs select(), so this node is selected again
            // after each trigger use.
            interactionParent.TriggerUpPressed += (info) =>
            {
                select();
                return NodeTransition.Policy.Pass;
            };
        }
    }
}
