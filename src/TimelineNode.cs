/*
 * Drags the timeline slider with the trigger. Entering the collider named by TIMELINE_SLIDER
 * selects the node. Trigger down hides the overlay and sets canInteract, each held frame moves the
 * slider to the device handle while canInteract is true, and trigger up restores the touch overlay
 * and clears it.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class TimelineNode : IInteractable
    {
        private const string TIMELINE_SLIDER = "timelineSlider";
        private readonly ITimelineBehaviour behaviour_;
        private readonly IInteractionNode node_;

        public TimelineNode(ITimelineBehaviour behaviour, IInteractionNodeFactory nodeFactory = null)
        {
            behaviour_ = behaviour;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
        }

        public void AttachTo(IInteractionParent parent)
        {
            var select = parent.AddChild(node_);
            // Set only between trigger down and trigger up on this node, so a held trigger that
            // began elsewhere does not move the slider.
            var canInteract = false;

            node_.TriggerDownPressed += (info) =>
            {
                info.InputDevicePhysics.VisualStateBehaviour.SetNoOverlay();
                canInteract = true;
                return NodeTransition.Policy.Block;
            };

            node_.TriggerContinuouslyPressed += (info) =>
            {
                if (canInteract)
                {
                    behaviour_.SetSliderTransform(info.InputDevicePhysics.DeviceHandle);
                }

                // Held frames block even when canInteract is false, so they do not pass on while
                // the node is selected.
                return NodeTransition.Policy.Block;
            };

            node_.TriggerUpPressed += (info) =>
            {
                info.InputDevicePhysics.VisualStateBehaviour.SetTouchAreaOverlay();
                canInteract = false;
                return NodeTransition.Policy.Release;
            };

            parent.EnteredCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(TIMELINE_SLIDER))
                {
                    // Only the slider's collider selects; other colliders pass without changing
                    // the selection.
                    select();
                }

                return NodeTransition.Policy.Pass;
            };
        }
    }
}
