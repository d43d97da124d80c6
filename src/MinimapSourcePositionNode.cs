/*
 * Lets a controller grab a minimap source and move it, using three states. In NotSelected nothing
 * is held. In Selected a source under the controller is highlighted. In Positioning the trigger is
 * held and the source follows the controller. Entering a "minimapSource" collider records the
 * device and selects the node. The Selected handler finds the source with an overlap sphere,
 * highlights it, starts haptics and enters Selected. Trigger hold starts and continues
 * positioning, and trigger up sends a release and returns to Selected. Grip down or deselection
 * drop the source and reset to NotSelected. Highlighting uses a visitor count stored on the
 * source.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MinimapSourcePositionNode : IInteractable
    {
        const string MINIMAP_SOURCE = "minimapSource";
        readonly IMinimapRange minimapRange_;
        readonly IMinimapBehaviour minimapBehaviour_;
        readonly IMinimapSourceOverlapSphere minimapSourceOverlapSphere_;
        readonly IInteractionNode node_;

        /// <summary>
        /// Set only by the Selected handler, and cleared by deselection and grip down.
        /// </summary>
        IMinimapSourceBehaviour sourceBehaviour_ = null;
        State currentState_ = State.NotSelected;

        public MinimapSourcePositionNode(
            IMinimapRange minimapRange,
            IMinimapBehaviour minimapBehaviour,
            IMinimapSourceOverlapSphere minimapSourceOverlapSphere,
            IInteractionNodeFactory nodeFactory = null
        )
        {
            minimapRange_ = minimapRange;
            minimapBehaviour_ = minimapBehaviour;
            minimapSourceOverlapSphere_ = minimapSourceOverlapSphere;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();

            node_.GripDownPressed += OnGripDownPressed;
            node_.TriggerContinuouslyPressed += OnTriggerContinuouslyPressed;
            node_.TriggerUpPressed += OnTriggerUpPressed;
        }

        public void AttachTo(IInteractionParent parent)
        {
            // Device recorded on collider entry. Selected does nothing while it is null.
            IInputDevicePhysics inputDevicePhysics = null;

            node_.Selected += () =>
            {
                if (inputDevicePhysics == null)
                {
                    return;
                }

                sourceBehaviour_ = minimapSourceOverlapSphere_.HitSource(
                    inputDevicePhysics.Position,
                    inputDevicePhysics.ForwardVector
                );

                // If no source is hit, the state stays NotSelected, and the trigger handlers then
                // do nothing but return Block or Release.
                if (sourceBehaviour_ == null)
                {
                    return;
                }

                ShowHighlight(sourceBehaviour_);
                inputDevicePhysics.StartHapticFeedback();
                currentState_ = State.Selected;
            };

            node_.Deselected += () =>
            {
                if (sourceBehaviour_ != null)
                {
                    HideHighlight(sourceBehaviour_);
                }

                if (inputDevicePhysics != null)
                {
                    inputDevicePhysics.StopHapticFeedback();
                }

                currentState_ = State.NotSelected;
                sourceBehaviour_ = null;
            };

            Action select = parent.AddChild(node_);
            parent.EnteredCollider += (info) =>
            {
                if (info.InteractionCollision.IsCollider(MINIMAP_SOURCE))
                {
                    inputDevicePhysics = info.InputDevicePhysics;
                    select();
                }
                return NodeTransition.Policy.Pass;
            };
        }

        private NodeTransition.Policy OnGripDownPressed(InteractionInfo info)
        {
            info.InputDevicePhysics.VisualStateBehaviour.SetMinimapOverlay();
            info.InputDevicePhysics.StopHapticFeedback();

            if (sourceBehaviour_ != null)
            {
                HideHighlight(sourceBehaviour_);
                // A release is sent only in Positioning, because a touch is sent only when
                // entering that state.
                if (currentState_ == State.Positioning)
                {
                    sourceBehaviour_.SendPositionRelease();
                }
            }

            // After grip down no source is held, so trigger events do nothing until the next
            // selection.
            currentState_ = State.NotSelected;
            sourceBehaviour_ = null;
            return NodeTransition.Policy.Pass;
        }

        private NodeTransition.Policy OnTriggerContinuouslyPressed(InteractionInfo info)
        {
            if (sourceBehaviour_ == null)
            {
                return NodeTransition.Policy.Block;
            }

            // Positioning starts only from Selected, and only if the source is not already being
            // positioned. Example: the left hand is positioning source A and the right hand hovers
            // over A in Selected. The right hand's trigger sees IsPositioning as true, stays in
            // Selected and never moves A.
            if (currentState_ == State.Selected && !sourceBehaviour_.IsPositioning)
            {
                currentState_ = State.Positioning;
                sourceBehaviour_.SelectSource(info.InputDevicePhysics.Hand);
                sourceBehaviour_.SendPositionTouch();
                info.InputDevicePhysics.VisualStateBehaviour.SetNoOverlay();
                info.InputDevicePhysics.StopHapticFeedback();
            }

            // This also runs in the same call that entered Positioning, so the source moves from
            // the first held update.
            if (currentState_ == State.Positioning)
            {
                sourceBehaviour_.SetMinimapSourcePosition(
                    info.InputDevicePhysics,
                    minimapBehaviour_.MinimapSourcesParent,
                    minimapRange_
                );
            }
            return NodeTransition.Policy.Block;
        }

        private NodeTransition.Policy OnTriggerUpPressed(InteractionInfo info)
        {
            // A trigger release outside Positioning changes nothing but still returns Release.
            if (currentState_ != State.Positioning)
            {
                return NodeTransition.Policy.Release;
            }

            if (sourceBehaviour_ != null)
            {
                sourceBehaviour_.SendPositionRelease();
            }
            info.InputDevicePhysics.StartHapticFeedback();
            info.InputDevicePhysics.VisualStateBehaviour.SetMinimapOverlay();
            currentState_ = State.Selected;
            return NodeTransition.Policy.Release;
        }

        /// <summary>
        /// The count lets several nodes hover over one source without repeating the highlight. Two
        /// hovers raise the count 0→1, which shows the highlight, then 1→2, which does nothing.
        /// </summary>
        private static void ShowHighlight(IMinimapSourceBehaviour sourceBehaviour)
        {
            sourceBehaviour.VisitorCount++;
            if (sourceBehaviour.VisitorCount == 1)
            {
                sourceBehaviour.ShowHighlight();
            }
        }

        private static void HideHighlight(IMinimapSourceBehaviour sourceBehaviour)
        {
            // Mirrors ShowHighlight. A count of 2 drops to 1 and the highlight stays. A count of 1
            // goes to 0 and hides it. A count of 0 is left untouched, so extra calls never push it
            // below zero.
            if (sourceBehaviour.VisitorCount == 1)
            {
                sourceBehaviour.VisitorCount = 0;
                sourceBehaviour.HideHighlight();
            }
            else if (sourceBehaviour.VisitorCount > 1)
            {
                sourceBehaviour.VisitorCount--;
            }
        }

        private enum State
        {
            NotSelected,
            Selected,
            Positioning
        }
    }
}
