/*
 * Turns per-frame controller state and physics events into calls on the top node of an interaction
 * tree. Update reads trigger, grip, menu and touchpad or stick state and calls the matching node
 * handlers in a fixed order, and LateUpdate adds a second grip-hold call. The OnTrigger methods
 * and a forward raycast report what the controller touches or points at. Every handler gets the
 * same InteractionInfo, whose collision object is given the current collider before collider and
 * raycast calls, and each of those calls is also handed to the main-space collision object.
 */
using UnityEngine;

namespace TorlaNor
{
    public class InputDeviceConvertor : IInputDeviceConvertor
    {
        /// <summary>
        /// This mutable collision view is shared through interactionInfo_. Its Collider is replaced
        /// on each collider or raycast-hit event, so it only describes the event being handled.
        /// </summary>
        private class InteractionCollision : IInteractionCollision
        {
            /// <summary>
            /// Code outside this class can only write the Collider; only the IsCollider checks read
            /// it.
            /// </summary>
            public Collider Collider { private get; set; }

            /// <summary>
            /// Both checks return false when no collider has been set yet.
            /// </summary>
            public bool IsCollider(string tag)
            {
                return Collider != null && Collider.CompareTag(tag);
            }

            /// <summary>
            /// This compares the collider's GameObject, not the collider itself, with the given
            /// object.
            /// </summary>
            public bool IsCollider(object obj)
            {
                return Collider != null && Equals(obj, Collider.gameObject);
            }
        }

        /// <summary>
        /// Stick movement at or below this on both axes counts as released. For example, axis
        /// (0.03, 0.04) is ignored, but (0, 0.06) is not.
        /// </summary>
        private const float OCULUS_TOUCH_STICK_DEAD_ZONE = 0.05f;

        private readonly IMainSpaceInteractionCollision mainSpaceInteractionCollision_;
        private readonly IRaycastHitChecker raycastHitChecker_;
        private readonly IInteractionTree inputTree_;
        private readonly IInputDevice inputDevice_;
        private readonly ILayerMask raycastLayerMask_;
        private readonly InteractionInfo interactionInfo_;
        private readonly InteractionCollision interactionCollision_;
        /// <summary>
        /// This flag is true while the stick is outside the dead zone, so the return to centre
        /// sends exactly one TouchUpPress.
        /// </summary>
        private bool oculusStickWasTouched_;

        public InputDeviceConvertor(
            IInputDevice inputDevice,
            IInputDevicePhysics inputDevicePhysics,
            IInteractionTree inputTree,
            IMainSpaceInteractionCollision mainSpaceInteractionCollision,
            ILayerMask raycastLayerMask,
            IRaycastHitChecker raycastHitChecker = null)
        {
            inputDevice_ = inputDevice;
            inputTree_ = inputTree;
            interactionCollision_ = new InteractionCollision();
            interactionInfo_ = new InteractionInfo {
                InteractionCollision = interactionCollision_,
                InputDevicePhysics = inputDevicePhysics
            };
            mainSpaceInteractionCollision_ = mainSpaceInteractionCollision;
            // A null checker falls back to the default RaycastHitChecker.
            raycastHitChecker_ = raycastHitChecker ?? new RaycastHitChecker();
            raycastLayerMask_ = raycastLayerMask;
        }

        /// <summary>
        /// Each frame the handlers run in this order: trigger down, then trigger hold or else
        /// raycast, then trigger up, grip, menu, and finally touchpad or stick.
        /// </summary>
        public void Update()
        {
            if (inputDevice_.PressedDownTrigger)
            {
                inputTree_.TopNode.TriggerDownPress(interactionInfo_);
            }

            if (inputDevice_.ContinuousPressTrigger)
            {
                inputTree_.TopNode.TriggerContinuouslyPress(interactionInfo_);
            }
            else
            {
                // Pointing is only checked while the trigger is not held, so no raycast enter or
                // exit calls are made during a hold.
                CheckRaycastHit(raycastLayerMask_);
            }

            if (inputDevice_.PressedUpTrigger)
            {
                inputTree_.TopNode.TriggerUpPress(interactionInfo_);
            }

            if (inputDevice_.PressedDownGrip)
            {
                inputTree_.TopNode.GripDownPress(interactionInfo_);
            }

            if (inputDevice_.ContinuousPressGrip)
            {
                inputTree_.TopNode.GripContinuouslyPress(interactionInfo_);
            }

            if (inputDevice_.PressedUpGrip)
            {
                inputTree_.TopNode.GripUpPress(interactionInfo_);
            }

            if (inputDevice_.PressedDownMenuButton)
            {
                inputTree_.TopNode.MenuDownPress(interactionInfo_);
            }

            if (inputDevice_.ContinuousPressMenuButton)
            {
                inputTree_.TopNode.MenuContinuouslyPress(interactionInfo_);
            }

            if (inputDevice_.PressedUpMenuButton)
            {
                inputTree_.TopNode.MenuUpPress(interactionInfo_);
            }

            // Vive reports touchpad presses. Any other hardware is treated as a thumbstick and
            // uses the dead zone instead.
            if (inputDevice_.VrHardware == VrHardwareType.Vive)
            {
                // Every frame the pad is pressed sends a direction select followed by AxisChange.
                if (inputDevice_.PressedTouchpad)
                {
                    SetTouchpadSelectionToNode();
                    inputTree_.TopNode.AxisChange(interactionInfo_);
                }

                if (inputDevice_.PressedUpTouchpad)
                {
                    inputTree_.TopNode.TouchUpPress(interactionInfo_);
                }
            }
            else
            {
                // The stick counts as touched when either axis is beyond the dead zone; the check
                // is per axis, not on the vector length.
                if (Mathf.Abs(inputDevice_.Axis.y) > OCULUS_TOUCH_STICK_DEAD_ZONE ||
                    Mathf.Abs(inputDevice_.Axis.x) > OCULUS_TOUCH_STICK_DEAD_ZONE)
                {
                    oculusStickWasTouched_ = true;
                    SetTouchpadSelectionToNode();
                    inputTree_.TopNode.AxisChange(interactionInfo_);
                }

                else
                {
                    // Only the first frame back inside the dead zone sends TouchUpPress, matching
                    // the Vive pad release.
                    if (oculusStickWasTouched_)
                    {
                        oculusStickWasTouched_ = false;
                        inputTree_.TopNode.TouchUpPress(interactionInfo_);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the current axis to one of four directional selects on the top node; Unknown sends
        /// nothing.
        /// </summary>
        private void SetTouchpadSelectionToNode()
        {
            Touchpad.Direction direction = Touchpad.DirectionFromPoint(new Vector2(inputDevice_.Axis.x, inputDevice_.Axis.y), inputDevice_.Axis.magnitude);

            switch (direction)
            {
                case Touchpad.Direction.Down:
                    inputTree_.TopNode.DownSelect(interactionInfo_);
                    break;
                case Touchpad.Direction.Up:
                    inputTree_.TopNode.UpSelect(interactionInfo_);
                    break;
                case Touchpad.Direction.Left:
                    inputTree_.TopNode.LeftSelect(interactionInfo_);
                    break;
                case Touchpad.Direction.Right:
                    inputTree_.TopNode.RightSelect(interactionInfo_);
                    break;
                case Touchpad.Direction.Unknown:
                    break;
            }
        }

        /// <summary>
        /// Only the grip has a late call; trigger and menu holds are handled in Update alone.
        /// </summary>
        public void LateUpdate()
        {
            if (inputDevice_.ContinuousPressGrip)
            {
                inputTree_.TopNode.GripLateContinuouslyPress(interactionInfo_);
            }
        }

        public void OnTriggerEnter(Collider collider)
        {
            // The collider is stored before the node is called, because the node reads it through
            // interactionInfo_. On enter and stay the main-space object receives the tree's
            // ExitCollider handler; on exit it receives EnterCollider.
            interactionCollision_.Collider = collider;
            inputTree_.TopNode.EnterCollider(interactionInfo_);
            mainSpaceInteractionCollision_.Call(inputTree_.TopNode.ExitCollider, interactionInfo_);
        }

        public void OnTriggerStay(Collider collider)
        {
            interactionCollision_.Collider = collider;
            inputTree_.TopNode.StayCollider(interactionInfo_);
            mainSpaceInteractionCollision_.Call(inputTree_.TopNode.ExitCollider, interactionInfo_);
        }

        public void OnTriggerExit(Collider collider)
        {
            interactionCollision_.Collider = collider;
            inputTree_.TopNode.ExitCollider(interactionInfo_);
            mainSpaceInteractionCollision_.Call(inputTree_.TopNode.EnterCollider, interactionInfo_);
        }

        /// <summary>
        /// A hit enters with that collider. No hit calls exit, so exit is sent on every frame that
        /// nothing is pointed at, not just when the state changes.
        /// </summary>
        private void CheckRaycastHit(ILayerMask layerMask)
        {
            var hitCollider = raycastHitChecker_.CheckHit(inputDevice_.Position, inputDevice_.ForwardVector, layerMask);

            if (hitCollider != null)
            {
                OnRaycastHitEnter(hitCollider);
            }
            else
            {
                OnRaycastHitExit();
            }
        }

        private void OnRaycastHitEnter(Collider collider)
        {
            interactionCollision_.Collider = collider;
            inputTree_.TopNode.EnterRaycastHit(interactionInfo_);
            mainSpaceInteractionCollision_.Call(inputTree_.TopNode.EnterRaycastHit, interactionInfo_);
        }

        /// <summary>
        /// Collider is left as it was, so handlers still see the last collider hit or touched.
        /// </summary>
        private void OnRaycastHitExit()
        {
            inputTree_.TopNode.ExitRaycastHit(interactionInfo_);
            mainSpaceInteractionCollision_.Call(inputTree_.TopNode.ExitRaycastHit, interactionInfo_);
        }
    }
}
