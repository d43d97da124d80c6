/*
 * Provides a positioning tool: holding the trigger on a source grabs it, then each held frame
 * places it along the controller's ray at a distance the touchpad can push closer or further. The
 * constructor wires axis, touch, and trigger handlers that share one captured source plus a
 * distance and a per-frame step. A temp-solo interactable is attached under the node. AttachTo
 * links the ring menu's Position item to selecting this node, takes the device panels from the
 * first menu press, and shows the position tool when selected.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class PositionToolNode : IInteractable
    {
        /// <summary>
        /// The distance along the ray is kept between 0.2 and 29.5 units.
        /// </summary>
        private const float MAX_DISTANCE_TO_CONTROLLER = 29.5f;
        private const float MIN_DISTANCE_TO_CONTROLLER = 0.2f;
        private readonly IRingMenu ringMenu_;
        private readonly IInteractionNode node_;

        public PositionToolNode(
            IRingMenu ringMenu,
            IMainSpaceSourceRaycast mainSpaceSourceRaycast,
            IInteractableFactory interactableFactory,
            IInteractionNodeFactory nodeFactory = null)
        {
            ringMenu_ = ringMenu;
            node_ = (nodeFactory ?? new InteractionNodeFactory()).CreateEmptyNode();
            IMainSpaceSourceBehaviour mainSpaceSourceBehaviour = null;
            // distanceStep is added to distance on every held frame; distance starts as the
            // ray-hit distance.
            var distanceStep = 0f;
            var distance = 0f;

            node_.AxisChanged += (info) =>
            {
                if (mainSpaceSourceBehaviour != null && mainSpaceSourceBehaviour.IsSpatialized)
                {
                    // The step is a tenth of the vertical axis, so y = 0.5 gives 0.05 per frame;
                    // it only changes while the grabbed source is spatialized.
                    distanceStep = info.InputDevicePhysics.Axis.y / 10;
                }

                // Labels are updated even with no grabbed source, since they only reflect the
                // touchpad direction.
                SetTouchpadLabels(info.InputDevicePhysics.TouchpadDescription,
                    Touchpad.UpOrDown(info.InputDevicePhysics.Axis));

                return NodeTransition.Policy.Pass;
            };

            node_.TouchUpPressed += (info) =>
            {
                // Lifting the finger zeroes the step, so the distance stops drifting.
                distanceStep = 0;
                info.InputDevicePhysics.TouchpadDescription.PositionTouchpadBehaviour.SelectNone();
                return NodeTransition.Policy.Pass;
            };

            node_.TriggerUpPressed += (info) =>
            {
                // Position release and haptics are sent only for a source actually grabbed, but
                // Release is returned in every case.
                if (mainSpaceSourceBehaviour != null)
                {
                    mainSpaceSourceBehaviour.SendPositionRelease();
                    info.InputDevicePhysics.StartHapticFeedback();
                }

                mainSpaceSourceBehaviour = null;
                return NodeTransition.Policy.Release;
            };

            node_.TriggerContinuouslyPressed += (interactionInfo) =>
            {
                var device = interactionInfo.InputDevicePhysics;
                var position = device.Position;
                var forwardVector = device.ForwardVector;

                // The first held frame raycasts; every later one moves the grabbed source.
                if (mainSpaceSourceBehaviour == null)
                {
                    mainSpaceSourceBehaviour = mainSpaceSourceRaycast.HitSource(position, forwardVector,
                        out var hitPosition);

                    // A source that is already being positioned is left alone and the press passes
                    // on.
                    if (mainSpaceSourceBehaviour != null && mainSpaceSourceBehaviour.IsPositioning)
                    {
                        mainSpaceSourceBehaviour = null;
                        return NodeTransition.Policy.Pass; // someone else already controlling position
                    }

                    distance = Vector3.Distance(hitPosition, position);
                    distanceStep = 0f;

                    if (mainSpaceSourceBehaviour == null)
                    {
                        // A miss still blocks and leaves the source null, so the next held frame
                        // raycasts again.
                        return NodeTransition.Policy.Block;
                    }

                    mainSpaceSourceBehaviour.SelectSource(device.Hand);
                    mainSpaceSourceBehaviour.SendPositionTouch();
                }
                else
                {
                    // Example: distance 2.0 and step 0.05 reach 2.5 after ten frames; 29.48 plus
                    // 0.05 is clamped to 29.5.
                    distance = Mathf.Clamp(distance + distanceStep, MIN_DISTANCE_TO_CONTROLLER,
                        MAX_DISTANCE_TO_CONTROLLER);
                    // The new position is that many units out from the controller along its
                    // forward vector.
                    var endPoint = position + forwardVector * distance;
                    mainSpaceSourceBehaviour.SendPosition(endPoint);
                    interactionInfo.InputDevicePhysics.StopHapticFeedback();
                }

                return NodeTransition.Policy.Block;
            };

            interactableFactory
                .CreateTempSolo()
                .AttachTo(node_);
        }

        public void AttachTo(IInteractionParent interactionParent)
        {
            var select = interactionParent.AddChild(node_);
            IDeviceInfoBehaviour deviceInfoBehaviour = null;
            ITouchpadDescription touchpadDescription = null;

            ringMenu_.AssignItemTriggerAction(
                RingMenuItemType.Position,
                select);

            // Only the first menu press stores the device panels; later presses leave them as they
            // are, and the Selected handler needs both of them set.
            interactionParent.MenuDownPressed += (info) =>
            {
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
                deviceInfoBehaviour.SetPositionToolPanel();
                touchpadDescription.ShowPositionTool();
                touchpadDescription.PositionTouchpadBehaviour.SelectNone();
            };
        }

        /// <summary>
        /// Down selects the closer label, Up the further one, and Unknown clears both; any other
        /// direction changes nothing.
        /// </summary>
        private void SetTouchpadLabels(ITouchpadDescription touchpadDescription, Touchpad.Direction direction)
        {
            var positionTouchpadBehaviour = touchpadDescription.PositionTouchpadBehaviour;
            switch (direction)
            {
                case Touchpad.Direction.Down:
                    positionTouchpadBehaviour.SelectCloser();
                    break;
                case Touchpad.Direction.Up:
                    positionTouchpadBehaviour.SelectFurther();
                    break;
                case Touchpad.Direction.Unknown:
                    positionTouchpadBehaviour.SelectNone();
                    break;
            }
        }
    }
}
