using System;
using TorlaNor.Core;

namespace TorlaNor
{
    /// <summary>
    /// Opens the ring menu on menu press and applies the chosen item on release.
    /// </summary>
    public class ToolMenuNode : IInteractable
    {
        private readonly IRingMenu ringMenu_;
        private readonly IInteractionNode node_;
        private readonly ITransportController transportController_;

        public ToolMenuNode(IRingMenu ringMenu,
            ITransportController transportController,
            IInteractionNodeFactory nodeFactory = null)
        {
            ringMenu_ = ringMenu;
            transportController_ = transportController;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
        }

        public void AttachTo(IInteractionParent parent)
        {
            Action select = parent.AddChild(node_);
            IInputDevicePhysics inputDevicePhysics = null;
            // The tool active at the last menu press, the one a release over no item goes back to.
            Action selectPrev = parent.GetCurrentSelector();

            parent.MenuContinuouslyPressed += (info) =>
            {
                // Updated on every menu event so Selected and Deselected use the latest device.
                inputDevicePhysics = info.InputDevicePhysics;
                ringMenu_.UpdateCursor(inputDevicePhysics.Position);

                return NodeTransition.Policy.Pass;
            };

            parent.MenuDownPressed += (info) =>
            {
                inputDevicePhysics = info.InputDevicePhysics;
                inputDevicePhysics.TriggerHapticFeedbackPulse();

                // Grabbed before select() replaces it, so Play/Pause can go back to the tool that
                // was active.
                selectPrev = parent.GetCurrentSelector();
                // Play/Pause is reassigned on every press so it captures the current previous
                // selector.
                ringMenu_.AssignItemTriggerAction(
                    RingMenuItemType.PlayPause, () =>
                    {
                        transportController_.TogglePlayPause();
                        selectPrev();
                    });

                select();
                return NodeTransition.Policy.Block;
            };

            parent.MenuUpPressed += (info) =>
            {
                inputDevicePhysics = info.InputDevicePhysics;
                inputDevicePhysics.StopHapticFeedback();

                // The item the cursor is over when the button is released is the one triggered. Over
                // no item the tool that was active comes back; an item's switch replaces this one,
                // since only the last switch asked for during the press runs on its release.
                selectPrev();
                ringMenu_.Select();

                return NodeTransition.Policy.Release;
            };

            node_.Selected += () =>
            {
                inputDevicePhysics.VisualStateBehaviour.SetRingMenuOverlay();
                ringMenu_.Spawn(inputDevicePhysics.Position);
            };

            node_.Deselected += () =>
            {
                // Deselect may come before any menu event has set the device.
                if (inputDevicePhysics != null)
                {
                    inputDevicePhysics.VisualStateBehaviour.SetMainSpaceOverlay();
                }
            };
        }
    }
}
