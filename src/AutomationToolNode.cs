/*
 * Builds the interaction node for the automation tool, which lets a controller pick an automation
 * mode on the touchpad and apply it to a source it points at. Each touchpad direction picks a mode
 * from one of two sets, depending on whether the session automation mode is None, and highlights
 * that direction. Pulling the trigger raycasts from the controller and, on a hit, sends the chosen
 * mode and selects the source until release. AttachTo links the node to the ring menu and, while
 * the tool is selected, keeps touchpad labels and the default choice in step with the session
 * mode.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public class AutomationToolNode : IInteractable
    {
        private readonly IRingMenu ringMenu_;
        private readonly IInteractionNode node_;
        private readonly IVirtualSession virtualSession_;
        /// <summary>
        /// Last session mode applied to the labels; compared in onSessionModeChanged so labels are
        /// only rewritten on a real change.
        /// </summary>
        private SessionAutomationMode currentMode_;
        /// <summary>
        /// Mode sent by the next trigger press; stays Trim until a direction or a session mode
        /// change sets it.
        /// </summary>
        private AutomationMode selectedAutomationMode_ = AutomationMode.Trim;
        public AutomationToolNode(IRingMenu ringMenu, IMainSpaceSourceRaycast mainSpaceSourceRaycast, IVirtualSession virtualSession, IInteractableFactory interactableFactory, IInteractionNodeFactory nodeFactory = null)
        {
            ringMenu_ = ringMenu;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
            virtualSession_ = virtualSession;

            // Shared by the trigger-down and trigger-up handlers: set when a press hits a source
            // and cleared on release, so non-null means a source is currently held.
            IMainSpaceSourceBehaviour mainSpaceSourceBehaviour = null;

            node_.LeftSelected += (info) => 
            {
                // In None the directions pick Touch, Trim, Latch and Write for left, up, right and
                // down; in any other session mode they pick SKI_Off, SKI_Read and SKI_ReadWrite
                // for left, up and right.
                if(virtualSession_.SessionAutomationMode.Mode == SessionAutomationMode.None)
                {
                    selectedAutomationMode_ = AutomationMode.Touch;
                }
                else
                {
                    selectedAutomationMode_ = AutomationMode.SKI_Off;
                }
                    

                var automationModeTouchpad = info.InputDevicePhysics.AutomationModeTouchpadBehaviour;
                automationModeTouchpad.HighlightLeft();
                return NodeTransition.Policy.Pass;
            };

            node_.UpSelected += (info) => 
            {
                if(virtualSession_.SessionAutomationMode.Mode == SessionAutomationMode.None)
                {
                    selectedAutomationMode_ = AutomationMode.Trim;
                }
                else
                {
                    selectedAutomationMode_ = AutomationMode.SKI_Read;
                }
                
                var automationModeTouchpad = info.InputDevicePhysics.AutomationModeTouchpadBehaviour;
                automationModeTouchpad.HighlightUp();
                return NodeTransition.Policy.Pass;
            };

            node_.RightSelected += (info) => 
            {
                if(virtualSession_.SessionAutomationMode.Mode == SessionAutomationMode.None)
                {
                    selectedAutomationMode_ = AutomationMode.Latch;
                }
                else
                {
                    selectedAutomationMode_ = AutomationMode.SKI_ReadWrite;
                }

                var automationModeTouchpad = info.InputDevicePhysics.AutomationModeTouchpadBehaviour;
                automationModeTouchpad.HighlightRight();
                return NodeTransition.Policy.Pass;
            };
            
            node_.DownSelected += (info) => 
            {
                // The SKI set has no down entry, so outside None the previous choice stays even
                // though the down direction gets highlighted.
                if(virtualSession_.SessionAutomationMode.Mode == SessionAutomationMode.None)
                {
                    selectedAutomationMode_ = AutomationMode.Write;
                }

                var automationModeTouchpad = info.InputDevicePhysics.AutomationModeTouchpadBehaviour;
                automationModeTouchpad.HighlightDown();
                return NodeTransition.Policy.Pass;
            };

            node_.TriggerDownPressed += info => 
            {
                var inputDevice = info.InputDevicePhysics;
                var origin = inputDevice.Position;
                var forward = inputDevice.ForwardVector;
                // A miss returns Pass so other nodes can handle the press; a hit returns Block to
                // keep the press with this node.
                mainSpaceSourceBehaviour = mainSpaceSourceRaycast.HitSource(origin, forward, out _);
                if(mainSpaceSourceBehaviour == null) {
                    return NodeTransition.Policy.Pass;
                }
                mainSpaceSourceBehaviour.SendAutomationMode(selectedAutomationMode_);
                mainSpaceSourceBehaviour.SelectSource(inputDevice.Hand);
                // Haptic feedback stays off while a source is held and is turned back on at
                // release.
                info.InputDevicePhysics.StopHapticFeedback();
                return NodeTransition.Policy.Block;
            };

            node_.TriggerUpPressed += info =>
            {
                // Only a release that follows a hit returns Release; any other trigger release
                // passes through.
                if(mainSpaceSourceBehaviour != null) {
                    info.InputDevicePhysics.StartHapticFeedback();
                    mainSpaceSourceBehaviour = null;
                    return NodeTransition.Policy.Release;
                }
                return NodeTransition.Policy.Pass;
            };
            // The interactable from CreateTempSolo is attached as a child of this node, so it sits
            // below the tool in the interaction tree.
            interactableFactory.CreateTempSolo().AttachTo(node_);
        }

        public void AttachTo(IInteractionParent interactionParent)
        {
            var select = interactionParent.AddChild(node_);
            IDeviceInfoBehaviour deviceInfo = null;
            ITouchpadDescription touchpadDescription = null;
            IAutomationModeTouchpadBehaviour automationModeTouchpadBehaviour = null;
            // The ring menu's automation item is given the select delegate returned by AddChild,
            // which is how the tool becomes active.
            ringMenu_.AssignItemTriggerAction(RingMenuItemType.Automation, select);

            interactionParent.MenuDownPressed += info => {
                // Device behaviours are captured once, from the first menu press, and later
                // presses just pass; the Selected handler dereferences deviceInfo and
                // touchpadDescription, so a menu press must come before the tool is selected.
                if(deviceInfo != null && touchpadDescription != null) {
                    return NodeTransition.Policy.Pass;
                }
                deviceInfo = info.InputDevicePhysics.DeviceInfoBehaviour;
                touchpadDescription = info.InputDevicePhysics.TouchpadDescription;
                automationModeTouchpadBehaviour = info.InputDevicePhysics.AutomationModeTouchpadBehaviour;
                return NodeTransition.Policy.Pass;
            };

            // A change to None restores the default labels with Trim chosen; a change to any other
            // mode shows the SKI labels with SKI_Read chosen; both highlight up to match the new
            // choice.
            System.Action onSessionModeChanged = () => {
                if (currentMode_ != virtualSession_.SessionAutomationMode.Mode) 
                {
                    currentMode_ = virtualSession_.SessionAutomationMode.Mode;
                    if (currentMode_ == SessionAutomationMode.None)
                    {
                        automationModeTouchpadBehaviour.ShowDefaultAutomationModeLabels();
                        selectedAutomationMode_ = AutomationMode.Trim;
                    }
                    else
                    {
                        automationModeTouchpadBehaviour.ShowSKIAutomationModeLabels();
                        selectedAutomationMode_ = AutomationMode.SKI_Read;
                    }
                    automationModeTouchpadBehaviour.HighlightUp();
                }
            };

            node_.Selected += () => {
                // sets the touchpad text when tool gets selected
                deviceInfo.SetAutomationToolPanel();
                // sets the touchpad icons for different modes
                touchpadDescription.ShowAutomationModeTool();
                // sets the touchpad button's text 
                virtualSession_.SessionAutomationMode.SessionModeChanged += onSessionModeChanged;
                // Run once at selection so the labels reflect the current session mode without
                // waiting for the next change, though it only acts when the mode differs from
                // currentMode_.
                onSessionModeChanged.Invoke();
            };

            node_.Deselected += () => {
                // Unsubscribing here means session mode changes only touch the touchpad while the
                // tool is selected.
                virtualSession_.SessionAutomationMode.SessionModeChanged -= onSessionModeChanged;
            };
        }
    }
}
