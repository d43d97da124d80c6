/*
 * Implements a tool that raycasts for a main-space source on trigger down and then drives that
 * source's level from the controller position. If the hit source is not already leveling, trigger
 * down selects it and sends a touch. It then fills the fader with the source's level, name and
 * reset clipping, and spawns the fader at the controller. While the trigger is held, the fader
 * follows the source's dB, meter and clipping values. Trigger up hides the fader, sends a release
 * and clears the source. The three handlers share the captured source through one closure local.
 * AttachTo links the ring menu's Level item to selecting this node.
 */
using System;
using UnityEngine;
using TorlaNor.Core;

namespace TorlaNor
{
    public class LevelToolNode : IInteractable
    {
        /// <summary>
        /// Held until AttachTo so that the Level item can be given this node's select action.
        /// </summary>
        readonly IRingMenu ringMenu_;
        readonly IInteractionNode node_;
        public LevelToolNode(
            IRingMenu ringMenu,
            IMainSpaceFaderBehaviour mainSpaceFaderBehaviour,
            IMainSpaceSourceRaycast mainSpaceSourceRaycast,
            IZeroDbPosition zeroDbPosition,
            IInteractableFactory interactableFactory,
            IInteractionNodeFactory nodeFactory = null
        )
        {
            ringMenu_ = ringMenu;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();

            Vector3 hitPosition;
            // Shared by the trigger handlers. Null means no source is being leveled, and the hold
            // and release handlers then skip every source call.
            IMainSpaceSourceBehaviour mainSpaceSourceBehaviour = null;

            node_.TriggerDownPressed += (interactionInfo) =>
            {
                var inputPhysics = interactionInfo.InputDevicePhysics;
                Vector3 origin = inputPhysics.Position;
                Vector3 direction = inputPhysics.ForwardVector;

                mainSpaceSourceBehaviour = mainSpaceSourceRaycast.HitSource(
                    origin,
                    direction,
                    out hitPosition
                );
                if (mainSpaceSourceBehaviour != null)
                {
                    // A source that is already leveling, for example one held by the other hand,
                    // is dropped, so the hold handler leaves it alone.
                    if (mainSpaceSourceBehaviour.IsLeveling)
                    {
                        mainSpaceSourceBehaviour = null;
                        return NodeTransition.Policy.Pass;
                    }
                    mainSpaceSourceBehaviour.SelectSource(inputPhysics.Hand);
                    mainSpaceSourceBehaviour.SendTouchLevel();
                    mainSpaceFaderBehaviour.SetFaderSlider(mainSpaceSourceBehaviour.Level);
                    mainSpaceFaderBehaviour.SetTrackName(mainSpaceSourceBehaviour.Name);
                    mainSpaceFaderBehaviour.ResetClipping(mainSpaceSourceBehaviour);

                    // The fader appears at the ray origin, which is the controller position.
                    mainSpaceFaderBehaviour.Spawn(origin);
                    inputPhysics.VisualStateBehaviour.SetNoOverlay();
                }
                return NodeTransition.Policy.Pass;
            };

            node_.TriggerContinuouslyPressed += (info) =>
            {
                if (mainSpaceSourceBehaviour != null)
                {
                    mainSpaceFaderBehaviour.SetLevel(
                        mainSpaceSourceBehaviour,
                        info.InputDevicePhysics.Position
                    );
                    mainSpaceFaderBehaviour.SetLevelDbText(mainSpaceSourceBehaviour.DbLevel);
                    mainSpaceFaderBehaviour.SetMeterValue(mainSpaceSourceBehaviour.MeterValue);
                    mainSpaceFaderBehaviour.IsClipping = mainSpaceSourceBehaviour.IsClipping;

                    info.InputDevicePhysics.StopHapticFeedback();
                }
                // The handler returns Block whether or not a source was captured.
                return NodeTransition.Policy.Block;
            };

            node_.TriggerUpPressed += (info) =>
            {
                // The fader is hidden and the main-space overlay restored even when no source was
                // captured.
                mainSpaceFaderBehaviour.Hide();
                if (mainSpaceSourceBehaviour != null)
                {
                    mainSpaceSourceBehaviour.SendReleaseLevel();
                }
                info.InputDevicePhysics.VisualStateBehaviour.SetMainSpaceOverlay();
                mainSpaceSourceBehaviour = null;
                return NodeTransition.Policy.Release;
            };

            // Both temp-solo child nodes sit under this tool's node.
            interactableFactory.CreateTempSolo().AttachTo(node_);
            interactableFactory.CreateLevelToolTempSolo().AttachTo(node_);

            // The fader's zero-dB position is set once now and again each time the session's
            // position changes.
            Action setZeroDbPosition = () =>
            {
                mainSpaceFaderBehaviour.ZeroDbPosition = zeroDbPosition.Position;
            };

            zeroDbPosition.ZeroDbPositionChanged += setZeroDbPosition;
            setZeroDbPosition();
        }
        public void AttachTo(IInteractionParent interactionParent)
        {
            // Because this select action is given to the ring menu, choosing the Level item
            // selects this tool's node.
            Action select = interactionParent.AddChild(node_);
            IDeviceInfoBehaviour deviceInfoBehaviour = null;
            ITouchpadDescription touchpadDescription = null;

            ringMenu_.AssignItemTriggerAction(
                RingMenuItemType.Level,
                select
            );

            interactionParent.MenuDownPressed += (info) =>
            {
                // check if not already set with other node 
                if (deviceInfoBehaviour != null && touchpadDescription != null)
                {
                    return NodeTransition.Policy.Pass;
                }

                // Only the device from the first menu press is kept, so later presses from another
                // controller do not change which panel and touchpad get updated.
                deviceInfoBehaviour = info.InputDevicePhysics.DeviceInfoBehaviour;
                touchpadDescription = info.InputDevicePhysics.TouchpadDescription;

                return NodeTransition.Policy.Pass;
            };

            // This relies on a menu press having reached the parent before selection, because both
            // captured values start out null.
            node_.Selected += () =>
            {
                deviceInfoBehaviour.SetLevelToolPanel();
                touchpadDescription.ShowLevelTool();
            };
        }
    }
}
