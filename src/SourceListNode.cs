/*
 * Lets a hand drag the source list by its grip and use its surface while inside it. The node comes
 * from a position-controlled node factory, so grip handling is built in. Entering the collider
 * named by SOURCE_LIST only stores the device info. Each stay report inside it stores the info and
 * visual state again and selects the node. Selected sets the touch overlay, allows surface
 * interaction for that hand and adds a holder; Deselected reverses the last two.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class SourceListNode : IInteractable
    {
        private const string SOURCE_LIST = "sourceList";
        private readonly IInteractionNode node_;
        private readonly ISharedResource sourceListSharedResource_;
        private readonly ISurface surface_;

        public SourceListNode(ISurface surface,
            IExclusiveResource<IPositionController> exclusiveResourcePositionController,
            ISharedResource sourceListSharedResource,
            IPositionControlledNodeFactory positionControlledNodeFactory = null)
        {
            sourceListSharedResource_ = sourceListSharedResource;
            node_ = (positionControlledNodeFactory ?? new PositionControlledNodeFactory(
                             new InteractionNodeFactory()))
                 .Create(exclusiveResourcePositionController);
            surface_ = surface;
        }

        public void AttachTo(IInteractionParent parent)
        {
            var select = parent.AddChild(node_);
            IDeviceVisualStateBehaviour deviceVisualState = null;
            InteractionInfo interactionInfo = null;

            parent.EnteredCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(SOURCE_LIST))
                {
                    // Entering does not select; selection waits for a StayedCollider report from
                    // the same collider.
                    interactionInfo = info;
                }

                return NodeTransition.Policy.Pass;
            };

            parent.StayedCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(SOURCE_LIST))
                {
                    interactionInfo = info;
                    deviceVisualState = info.InputDevicePhysics.VisualStateBehaviour;
                    // select() runs on every stay report for this collider, not only the first.
                    select();
                }

                return NodeTransition.Policy.Pass;
            };


            node_.Selected += () =>
            {
                // deviceVisualState is set only by StayedCollider, so the node must be selected
                // through that path before this runs.
                deviceVisualState.SetTouchAreaOverlay();
                surface_.InteractionAllowed(interactionInfo.InputDevicePhysics.Hand.InteractionHand, true);
                sourceListSharedResource_.AddHolder();
            };

            node_.Deselected += () =>
            {
                // The hand comes from the latest stored info, which either collider handler may
                // have overwritten.
                surface_.InteractionAllowed(interactionInfo.InputDevicePhysics.Hand.InteractionHand, false);
                sourceListSharedResource_.RemoveHolder();
            };
        }
    }
}
