/*
 * Empty child of the minimap node that is selected when a controller leaves a "minimapSource"
 * collider.
 */
using System;

namespace TorlaNor
{
    public class MinimapEmptySpaceNode : IInteractable
    {
        const string MINIMAP_SOURCE = "minimapSource";
        readonly IInteractionNode node_;

        public MinimapEmptySpaceNode(IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
        }

        public void AttachTo(IInteractionParent parent)
        {
            Action select = parent.AddChild(node_);

            // This handler acts on collider exit, while the sibling nodes act on entry.
            parent.ExitedCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(MINIMAP_SOURCE))
                {
                    select();
                }
                return NodeTransition.Policy.Pass;
            };
        }
    }
}
