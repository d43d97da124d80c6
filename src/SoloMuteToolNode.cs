/*
 * Groups the solo tool and mute tool under one node that the ring menu's SoloMute item selects.
 * The constructor attaches both tools as children of this node. AttachTo stores the device's info
 * panel and touchpad from the first menu press and, on selection, switches both to the solo/mute
 * display.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class SoloMuteToolNode : IInteractable
    {
        private readonly IInteractionNode node_;
        private readonly IRingMenu ringMenu_;

        public SoloMuteToolNode(IRingMenu ringMenu,
            IInteractableFactory interactableFactory,
            IInteractionNodeFactory nodeFactory = null)
        {
            ringMenu_ = ringMenu;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();

            // The solo tool listens for left selections and the mute tool for right ones on this
            // node, so both share it as their parent.
            interactableFactory.CreateSoloTool().AttachTo(node_);
            interactableFactory.CreateMuteTool().AttachTo(node_);
        }

        public void AttachTo(IInteractionParent interactionParent)
        {
            var select = interactionParent.AddChild(node_);
            IDeviceInfoBehaviour deviceInfoBehaviour = null;
            ITouchpadDescription touchpadDescription = null;

            ringMenu_.AssignItemTriggerAction(
                RingMenuItemType.SoloMute,
                select);

            interactionParent.MenuDownPressed += (info) =>
            {
                // Once both are stored, later menu presses change nothing, so the display stays
                // tied to the first device.
                if (deviceInfoBehaviour != null && touchpadDescription != null)
                {
                    return NodeTransition.Policy.Pass;
                }

                deviceInfoBehaviour = info.InputDevicePhysics.DeviceInfoBehaviour;
                touchpadDescription = info.InputDevicePhysics.TouchpadDescription;

                return NodeTransition.Policy.Pass;
            };

            node_.Selected += () =>
            {
                // Both values come from a menu press, so one must happen before this node is
                // selected.
                deviceInfoBehaviour.SetSoloMuteToolPanel();
                touchpadDescription.ShowSoloMuteTool();
            };
        }
    }
}
