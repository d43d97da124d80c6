/*
 * Provides a solo tool: pressing the trigger while pointing at a source toggles that source's
 * solo. The constructor creates an empty node with trigger down and trigger up handlers sharing
 * one captured source, so a release only acts after a press that hit something. It also attaches a
 * temp-solo interactable under the node. AttachTo puts the node under a parent, selects it when
 * the parent reports a left selection, and shows solo on the touchpad when it is selected.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class SoloToolNode : IInteractable
    {
        private readonly IInteractionNode node_;

        public SoloToolNode(
            IMainSpaceSourceRaycast mainSpaceSourceRaycast,
            IInteractableFactory interactableFactory,
            IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
            // Non-null only between a press that hit a source and the next release.
            IMainSpaceSourceBehaviour mainSpaceSourceBehaviour = null;

            node_.TriggerDownPressed += (info) =>
            {
                var position = info.InputDevicePhysics.Position;
                var forwardVector = info.InputDevicePhysics.ForwardVector;

                // A miss leaves the reference null and returns Pass, so the release that follows
                // passes as well.
                mainSpaceSourceBehaviour =
                    mainSpaceSourceRaycast.HitSource(position, forwardVector, out var hitPosition);

                if (mainSpaceSourceBehaviour == null)
                {
                    return NodeTransition.Policy.Pass;
                }

                mainSpaceSourceBehaviour.ToggleSolo();
                mainSpaceSourceBehaviour.SelectSource(info.InputDevicePhysics.Hand);
                info.InputDevicePhysics.StopHapticFeedback();
                // Block only after a hit; haptics are paused until the trigger is released.
                return NodeTransition.Policy.Block;
            };

            node_.TriggerUpPressed += (info) =>
            {
                if (mainSpaceSourceBehaviour != null)
                {
                    // Haptics come back on and the reference is cleared, so a repeated release
                    // without a new hit passes.
                    info.InputDevicePhysics.StartHapticFeedback();
                    mainSpaceSourceBehaviour = null;
                    return NodeTransition.Policy.Release;
                }

                return NodeTransition.Policy.Pass;
            };

            interactableFactory
                .CreateTempSolo()
                .AttachTo(node_);
        }

        public void AttachTo(IInteractionParent interactionParent)
        {
            var select = interactionParent.AddChild(node_);
            ITouchpadDescription touchpadDescription = null;

            interactionParent.LeftSelected += (info) =>
            {
                // Stored before select() because the Selected handler reads it; a left selection
                // must come before the first selection.
                touchpadDescription = info.InputDevicePhysics.TouchpadDescription;
                select();
                return NodeTransition.Policy.Pass;
            };

            node_.Selected += () => touchpadDescription.SoloMuteTouchpadBehaviour.SetSolo();
        }
    }
}
