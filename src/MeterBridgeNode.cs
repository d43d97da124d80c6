/*
 * Surface node for the meter bridge. Its node comes from a position-controlled node factory bound
 * to an exclusive position controller, and a meterbridge fader child sits under it. Entering the
 * "meterbridge" collider records the interaction and visual state and then selects the node.
 * Selection sets the touch overlay, enables the surface for that hand and adds a holder on the
 * shared resource. Deselection disables the surface and removes the holder.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MeterBridgeNode : IInteractable
    {
        const string METERBRIDGE = "meterbridge";
        readonly IInteractionNode node_;
        readonly ISharedResource meterbridgeResource_;
        readonly ISurface surface_;

        public MeterBridgeNode(
            ISurface surface,
            IExclusiveResource<IPositionController> positionController,
            ISharedResource meterbridgeResource,
            IInteractableFactory interactableFactory,
            IPositionControlledNodeFactory positionControlledNodeFactory = null
        )
        {
            meterbridgeResource_ = meterbridgeResource;
            // The default factory wraps a plain node factory.
            node_ = (positionControlledNodeFactory ?? new PositionControlledNodeFactory(new InteractionNodeFactory())).Create(
                    positionController
                );
            surface_ = surface;
            interactableFactory.CreateMeterbridgeFader().AttachTo(node_);
        }

        public void AttachTo(IInteractionParent parent)
        {
            Action select = parent.AddChild(node_);
            IDeviceVisualStateBehaviour deviceVisualState = null;
            InteractionInfo interactionInfo = null;

            parent.EnteredCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(METERBRIDGE))
                {
                    // Captured before select so that Selected can use it. Selected and Deselected
                    // both depend on a collider entry having happened first.
                    interactionInfo = info;
                    deviceVisualState = info.InputDevicePhysics.VisualStateBehaviour;
                    select();
                }
                return NodeTransition.Policy.Pass;
            };

            node_.Selected += () =>
            {
                deviceVisualState.SetTouchAreaOverlay();
                surface_.InteractionAllowed(interactionInfo.InputDevicePhysics.Hand.InteractionHand, true);
                // Each AddHolder here is paired with the RemoveHolder in Deselected.
                meterbridgeResource_.AddHolder();
            };

            node_.Deselected += () =>
            {
                // The hand comes from the most recently captured entry.
                surface_.InteractionAllowed(interactionInfo.InputDevicePhysics.Hand.InteractionHand, false);
                meterbridgeResource_.RemoveHolder();
            };
        }
    }
}
