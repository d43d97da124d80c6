/*
 * Surface node for the minimap, built through a position-controlled factory with empty-space and
 * source-position children. The minimap's source indicators refresh on each late grip-held update
 * and on grip release. Entering the "minimap" collider records the interaction and visual state
 * and then selects the node. Selection sets the minimap overlay, enables the surface for that hand
 * and adds a holder on the minimap's shared resource. Deselection disables the surface and removes
 * the holder.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MinimapNode : IInteractable
    {
        const string MINIMAP = "minimap";
        readonly IInteractionNode node_;
        readonly ISurface surface_;
        readonly IMinimapBehaviour minimapBehaviour_;

        public MinimapNode(
            ISurface surface,
            IExclusiveResource<IPositionController> positionController,
            IMinimapBehaviour minimapBehaviour,
            IMinimapRange minimapRange,
            IInteractableFactory interactableFactory,
            IPositionControlledNodeFactory positionControlledNodeFactory = null
        )
        {
            minimapBehaviour_ = minimapBehaviour;
            node_ = (positionControlledNodeFactory ?? new PositionControlledNodeFactory(new InteractionNodeFactory())).Create(
                    positionController
                );
            surface_ = surface;

            // The empty-space child is attached before the source-position child.
            interactableFactory.CreateMinimapEmptySpace().AttachTo(node_);
            interactableFactory.CreateMinimapSourcePosition(
                    minimapRange,
                    minimapBehaviour
                ).AttachTo(node_);
        }

        public void AttachTo(IInteractionParent parent)
        {
            Action select = parent.AddChild(node_);
            IDeviceVisualStateBehaviour deviceVisualState = null;
            InteractionInfo interactionInfo = null;

            // Both grip handlers only refresh the indicators and return Pass.
            node_.GripLateContinuouslyPressed += (info) =>
            {
                minimapBehaviour_.UpdateMinimapSourceIndicators();
                return NodeTransition.Policy.Pass;
            };

            node_.GripUpPressed += (info) =>
            {
                minimapBehaviour_.UpdateMinimapSourceIndicators();
                return NodeTransition.Policy.Pass;
            };

            parent.EnteredCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(MINIMAP))
                {
                    // Selected and Deselected read these captured values, so they assume an entry
                    // into the "minimap" collider came first.
                    interactionInfo = info;
                    deviceVisualState = info.InputDevicePhysics.VisualStateBehaviour;
                    select();
                }
                return NodeTransition.Policy.Pass;
            };

            node_.Selected += () =>
            {
                deviceVisualState.SetMinimapOverlay();
                surface_.InteractionAllowed(interactionInfo.InputDevicePhysics.Hand.InteractionHand, true);
                minimapBehaviour_.SharedRes.AddHolder();
            };

            node_.Deselected += () =>
            {
                surface_.InteractionAllowed(interactionInfo.InputDevicePhysics.Hand.InteractionHand, false);
                minimapBehaviour_.SharedRes.RemoveHolder();
            };
        }
    }
}
