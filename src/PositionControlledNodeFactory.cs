/*
 * Creates nodes that move an object while the grip is held, through a position controller that is
 * used under an exclusive resource. Every Apply and Release call from one node uses that node's
 * Guid. Grip down turns the controller's child colliders off, each held frame moves it to the
 * device position with outlines on, and grip up stops the move, releases the Guid and hides the
 * outlines.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class PositionControlledNodeFactory : IPositionControlledNodeFactory
    {
        private readonly IInteractionNodeFactory interactionNodeFactory_;

        public PositionControlledNodeFactory(IInteractionNodeFactory interactionNodeFactory = null)
        {
            interactionNodeFactory_ = interactionNodeFactory ?? new InteractionNodeFactory();
        }

        public IInteractionNode Create(IExclusiveResource<IPositionController> exclusivePositionController)
        {
            var node = interactionNodeFactory_.CreateEmptyNode();
            var guid = node.Guid;

            node.GripDownPressed += (info) =>
            {
                exclusivePositionController.Apply(guid, controller => controller.SetCollidersInChildren(false));
                return NodeTransition.Policy.Pass;
            };

            node.GripContinuouslyPressed += (info) =>
            {
                info.InputDevicePhysics.VisualStateBehaviour.SetOutlinesActive(true);
                // Block is returned only while Apply reports true for this Guid; otherwise the
                // press passes on and the position is not treated as held.
                return exclusivePositionController.Apply(guid,
                    controller => controller.UpdatePosition(info.InputDevicePhysics.Position))
                    ? NodeTransition.Policy.Block
                    : NodeTransition.Policy.Pass;
            };

            node.GripUpPressed += (info) =>
            {
                // The move is ended first, then the Guid is released, then the outlines turned on
                // while gripping are switched off.
                exclusivePositionController.Apply(guid, controller => controller.UpdatePositionStop());
                exclusivePositionController.Release(guid);
                info.InputDevicePhysics.VisualStateBehaviour.SetOutlinesActive(false);
                return NodeTransition.Policy.Release;
            };
            
            return node;
        }
    }
}
