/*
 * Adds a temporary solo to the channel of the hand's current selection while the grip is held.
 * Grip down sets TempSolo and returns Block. Grip up and trigger up clear it. Every handler
 * returns Pass when the hand has no selection. AttachTo selects this node on every trigger-down
 * that reaches the parent.
 */
using System;
using TorlaNor.Core;

namespace TorlaNor
{
    public class LevelToolTempSoloNode : IInteractable
    {
        readonly IInteractionNode node_;

        public LevelToolTempSoloNode(IInteractionNodeFactory nodeFactory = null)
        {
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();

            node_.GripDownPressed += (info) =>
            {
                if (info.InputDevicePhysics.Hand.Selection == null)
                {
                    return NodeTransition.Policy.Pass;
                }

                // The handler returns Block only after the solo has been applied.
                info.InputDevicePhysics.Hand.Selection.Channel.TempSolo = true;

                return NodeTransition.Policy.Block;
            };

            node_.GripUpPressed += (info) =>
            {
                if (info.InputDevicePhysics.Hand.Selection == null)
                {
                    return NodeTransition.Policy.Pass;
                }

                if (info.InputDevicePhysics.Hand.Selection.Channel.TempSolo)
                {
                    info.InputDevicePhysics.Hand.Selection.Channel.TempSolo = false;
                }

                // The grip-up handler returns Release even when TempSolo was already off.
                return NodeTransition.Policy.Release;
            };

            node_.TriggerUpPressed += (info) =>
            {
                if (info.InputDevicePhysics.Hand.Selection == null)
                {
                    return NodeTransition.Policy.Pass;
                }

                if (info.InputDevicePhysics.Hand.Selection.Channel.TempSolo)
                {
                    info.InputDevicePhysics.Hand.Selection.Channel.TempSolo = false;
                }
                // The trigger-up handler clears the solo the same way but returns Pass rather than
                // Release.
                return NodeTransition.Policy.Pass;
            };
        }

        public void AttachTo(IInteractionParent interactionParent)
        {
            Action select = interactionParent.AddChild(node_);

            // The handler returns Pass after selecting, so the trigger-down event is not claimed
            // by this handler.
            interactionParent.TriggerDownPressed += (info) =>
            {
                select();
                return NodeTransition.Policy.Pass;
            };
        }
    }
}
