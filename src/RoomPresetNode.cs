/*
 * Lets a hand drag the room-preset list by its grip and use its surface while inside it. The node
 * comes from a position-controlled node factory, so grip handling is built in. AttachTo selects
 * the node when the parent enters the collider named by ROOMPRESET, storing the entering device's
 * info first. Selected sets the touch overlay, allows surface interaction for that hand and adds a
 * holder to the shared resource; Deselected reverses the last two.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class RoomPresetNode : IInteractable
    {
        private const string ROOMPRESET = "roomPresetList";
        private readonly IInteractionNode node_;
        private readonly ISharedResource roomPresetSharedResource_;
        private readonly ISurface surface_;

        public RoomPresetNode(ISurface surface,
            IExclusiveResource<IPositionController> positionController,
            ISharedResource roomPresetSharedResource,
            IPositionControlledNodeFactory positionControlledNodeFactory = null)
        {
            roomPresetSharedResource_ = roomPresetSharedResource;
            node_ = (positionControlledNodeFactory ?? new PositionControlledNodeFactory(
                         new InteractionNodeFactory()))
                .Create(positionController);

            surface_ = surface;
        }

        public void AttachTo(IInteractionParent parent)
        {
            var select = parent.AddChild(node_);
            IDeviceVisualStateBehaviour deviceVisualState = null;
            InteractionInfo interactionInfo = null;

            parent.EnteredCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(ROOMPRESET))
                {
                    // Both Selected and Deselected read the hand from this stored info, so each
                    // uses the most recent matching entry.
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
                // Each selection adds one holder and each deselection removes one, so the count
                // stays balanced only if they come in pairs.
                roomPresetSharedResource_.AddHolder();
            };

            node_.Deselected += () =>
            {
                surface_.InteractionAllowed(interactionInfo.InputDevicePhysics.Hand.InteractionHand, false);
                roomPresetSharedResource_.RemoveHolder();
            };
        }
    }
}
