/*
 * Provides a push button that highlights while at least one hand has it selected and raises Pushed
 * on trigger down. Selected and Deselected keep count of the hands, and UpdateHighlight turns that
 * count into the highlight state. AttachTo selects the node when the parent reports entering the
 * button's own GameObject collider.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class PushButtonNode : IInteractable, IPushButtonNode
    {
        private readonly IInteractionNode node_;
        private readonly IPushButtonBehaviour pushButtonBehaviour_;
        /// <summary>
        /// The number of hands currently selecting the button; a Deselected without a matching
        /// Selected drives it below zero, and UpdateHighlight then throws.
        /// </summary>
        private short handCount_;

        public PushButtonNode(IPushButtonBehaviour pushButtonBehaviour, IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
            pushButtonBehaviour_ = pushButtonBehaviour;

            node_.TriggerDownPressed += (info) =>
            {
                Push();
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
            // Example: two hands select, giving 2 and the highlight on; one leaves, giving 1 and
            // it stays on; the other leaves, giving 0 and it turns off.
            if (handCount_ > 0)
            {
                pushButtonBehaviour_.ActivateHighlight();
            }
            else if (handCount_ == 0)
            {
                pushButtonBehaviour_.DeactivateHighlight();
            }
            else
            {
                throw new InvalidOperationException("hand count cannot be negative");
            }
        }

        public event Action Pushed;

        /// <summary>
        /// With no subscribers Pushed is null and the push does nothing.
        /// </summary>
        public void Push()
        {
            if (Pushed != null)
            {
                Pushed();
            }
        }

        public void AttachTo(IInteractionParent parent)
        {
            Action select = parent.AddChild(node_);

            parent.EnteredCollider += (info) =>
            {
                // Only the collider of this button's GameObject selects the node; other colliders
                // just pass.
                if (info.InteractionCollision.IsCollider(pushButtonBehaviour_.GameObject))
                {
                    select();
                }

                return NodeTransition.Policy.Pass;
            };
        }
    }
}
