/*
 * Provides an on/off button that highlights while at least one hand has it selected and flips its
 * state on trigger down. Selected and Deselected keep count of the hands, and UpdateHighlight
 * turns that count into the highlight state. Toggle flips State and raises StateChanged. AttachTo
 * selects the node when the parent reports entering the button's own GameObject collider.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class ToggleButtonNode : IInteractable, IToggleButtonNode
    {
        private readonly IInteractionNode node_;
        private readonly IToggleButtonBehaviour toggleButtonBehaviour_;
        /// <summary>
        /// The number of hands currently selecting the button; more deselections than selections
        /// make it negative, and UpdateHighlight then throws.
        /// </summary>
        private short handCount_;
        
        public ToggleButtonNode(IToggleButtonBehaviour toggleButtonBehaviour, IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
            
            toggleButtonBehaviour_ = toggleButtonBehaviour;

            node_.TriggerDownPressed += (info) =>
            {
                Toggle();
                return NodeTransition.Policy.Pass;
            };
            
            node_.Selected += () =>
            {
                handCount_++;
                UpdateHighlight();
            };

            node_.Deselected += () =>
            {
                handCount_--;
                UpdateHighlight();
            };
        }

        private void UpdateHighlight()
        {
            // Example: one hand selects, giving 1 and the highlight on; it deselects, giving 0 and
            // the highlight off.
            if (handCount_ > 0)
            {
                toggleButtonBehaviour_.ActivateHighlight();
            }
            else if (handCount_ == 0)
            {
                toggleButtonBehaviour_.DeactivateHighlight();
            }
            else
            {
                throw new InvalidOperationException("hand count cannot be negative");
            }
        }

        /// <summary>
        /// Starts false, so the first toggle makes it true.
        /// </summary>
        public bool State { get; private set; }

        public event Action StateChanged;

        public void Toggle()
        {
            // State is flipped before StateChanged is raised, so handlers read the new value; with
            // no subscribers only the flip happens.
            State = !State;

            if (StateChanged != null)
            {
                StateChanged();
            }
        }

        public void AttachTo(IInteractionParent parent)
        {
            Action select = parent.AddChild(node_);

            parent.EnteredCollider += (info) =>
            {
                // Only this button's own GameObject collider selects the node.
                if (info.InteractionCollision.IsCollider(toggleButtonBehaviour_.GameObject))
                {
                    select();
                }

                return NodeTransition.Policy.Pass;
            };
        }
    }
}
