/*
 * Builds the dashboard interaction node, a position-controlled node with the empty-space and
 * timeline nodes as children. Entering the dashboard collider stores the interaction info and
 * selects the node. While selected, the surface accepts interaction from that hand and the device
 * shows its touch overlay; deselecting switches the surface off for the same hand.
 */
namespace TorlaNor
{
    public class DashboardNode : IInteractable
    {
        private const string DASHBOARD = "dashboard";
        private readonly IInteractionNode node_;
        private readonly ISurface surface_;

        public DashboardNode(ISurface surface, IExclusiveResource<IPositionController> positionController, ITimelineBehaviour timelineBehaviour, IInteractableFactory interactableFactory, IPositionControlledNodeFactory positionControlledNodeFactory = null)
        {
            node_ = (positionControlledNodeFactory ?? new PositionControlledNodeFactory(new InteractionNodeFactory())).Create(positionController);
            surface_ = surface;
            interactableFactory.CreateDashboardEmptySpace().AttachTo(node_);
            interactableFactory.CreateTimelineNode(timelineBehaviour).AttachTo(node_);
        }

        public void AttachTo(IInteractionParent parent)
        {
            var select = parent.AddChild(node_);
            IDeviceVisualStateBehaviour deviceVisualState = null;
            // Captured on collider entry and read by the Selected and Deselected handlers, which
            // assume an entry into the dashboard collider happened first.
            InteractionInfo tempInfo = null;

            parent.EnteredCollider += info => {
                if(info.InteractionCollision.IsCollider(DASHBOARD)) {
                    tempInfo = info;
                    deviceVisualState = info.InputDevicePhysics.VisualStateBehaviour;
                    select();
                }
                return NodeTransition.Policy.Pass;
            };
            node_.Selected += () =>
            {
                surface_.InteractionAllowed(tempInfo.InputDevicePhysics.Hand.InteractionHand, true);
                deviceVisualState.SetTouchAreaOverlay();
            };

            node_.Deselected += () =>
            {
                // Uses the info from the most recent dashboard entry, so interaction is turned off
                // for the hand that last entered.
                surface_.InteractionAllowed(tempInfo.InputDevicePhysics.Hand.InteractionHand, false);
            };
        }
    }
}
