/*
 * Provides a mute tool: pressing the trigger while pointing at a source toggles that source's
 * mute. The constructor creates an empty node and wires trigger down and trigger up handlers that
 * share one captured source reference, so a release only acts after a press that hit something. It
 * also attaches a temp-solo interactable under the node. AttachTo puts the node under a parent,
 * selects it when the parent reports a right selection, and shows mute on the touchpad when it is
 * selected.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class MuteToolNode : IInteractable
    {
        private readonly IInteractionNode node_;

        public MuteToolNode(
            IMainSpaceSourceRaycast mainSpaceSourceRaycast,
            IInteractableFactory interactableFactory,
            IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
            // Shared by both trigger handlers; it is non-null only between a press that hit a
            // source and the next release.
            IMainSpaceSourceBehaviour mainSpaceSourceBehaviour = null;

            node_.TriggerDownPressed += (info) =>
            {
                var position = info.InputDevicePhysics.Position;
                var forwardVector = info.InputDevicePhysics.ForwardVector;

                // A miss leaves the reference null, so the matching release returns Pass instead
                // of Release.
                mainSpaceSourceBehaviour =
                    mainSpaceSourceRaycast.HitSource(position, forwardVector, out var hitPosition);

                if (mainSpaceSourceBehaviour == null)
                {
                    return NodeTransition.Policy.Pass;
                }

                mainSpaceSourceBehaviour.ToggleMute();
                mainSpaceSourceBehaviour.SelectSource(info.InputDevicePhysics.Hand);
                info.InputDevicePhysics.StopHapticFeedback();
                // Block is returned only after a hit, and haptics are stopped while the source is
                // held.
                return NodeTransition.Policy.Block;
            };

            node_.TriggerUpPressed += (info) =>
            {
                // Clearing the reference after a release means a second release without a new hit
                // returns Pass.
                if (mainSpaceSourceBehaviour != null)
                {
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

            interactionParent.RightSelected += (info) =>
            {
                // The touchpad is stored before select() because the Selected handler below reads
                // it, so a right selection has to come before the node's first selection.
                touchpadDescription = info.InputDevicePhysics.TouchpadDescription;
                select();
                return NodeTransition.Policy.Pass;
            };

            node_.Selected += () => touchpadDescription.SoloMuteTouchpadBehaviour.SetMute();
        }
    }
}
