/*
 * Child of the meter bridge node, selected when a controller enters a "meterbridgeItem" collider.
 * Trigger down hides the overlay and returns Block. Trigger up restores the touch-area overlay and
 * returns Release.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MeterbridgeFaderNode : IInteractable
    {
        const string METERBRIDGE_ITEM = "meterbridgeItem";
        readonly IInteractionNode node_;

        public MeterbridgeFaderNode(IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
        }

        public void AttachTo(IInteractionParent parent)
        {
            Action select = parent.AddChild(node_);

            node_.TriggerDownPressed += (info) =>
            {
                info.InputDevicePhysics.VisualStateBehaviour.SetNoOverlay();
                return NodeTransition.Policy.Block;
            };

            node_.TriggerUpPressed += (info) =>
            {
                info.InputDevicePhysics.VisualStateBehaviour.SetTouchAreaOverlay();
                return NodeTransition.Policy.Release;
            };

            parent.EnteredCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(METERBRIDGE_ITEM))
                {
                    select();
                }
                return NodeTransition.Policy.Pass;
            };
        }
    }
}
