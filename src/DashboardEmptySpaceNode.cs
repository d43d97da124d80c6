/*
 * Selects an empty node whenever a controller leaves the collider named timelineSlider; every
 * collider exit, matching or not, is passed on.
 */
namespace TorlaNor
{
    public class DashboardEmptySpaceNode : IInteractable
    {
        private const string TIMELINE_SLIDER = "timelineSlider";
        private readonly IInteractionNode node_;
        
        public DashboardEmptySpaceNode(IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
        }

        public void AttachTo(IInteractionParent parent)
        {
            var select = parent.AddChild(node_);
            parent.ExitedCollider += info => {
                if(info.InteractionCollision.IsCollider(TIMELINE_SLIDER)) {
                    select();
                }
                return NodeTransition.Policy.Pass;
            };
        }
    }
}
