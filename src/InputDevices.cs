/*
 * Puts a left and a right controller behind one query surface. Most button queries come in three
 * forms. One takes a hand, one is true if either controller reports the input, and one takes a
 * pointer GameObject matched to a controller through IsThis. Touchpad double presses use each
 * controller's cached TouchpadActionState; all other queries read the live button flags.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class InputDevices : IInputDevices
    {
        private readonly IInputDevice left_;
        private readonly IInputDevice right_;

        public InputDevices(IInputDevice left, IInputDevice right)
        {
            left_ = left;
            right_ = right;
        }

        public bool ContinuousPressTrigger(InteractionHand hand)
        {
            return GetDevice(hand).ContinuousPressTrigger;
        }

        public bool ContinuousPressMenuButton()
        {
            return GetDevice(InteractionHand.Left).ContinuousPressMenuButton ||
                   GetDevice(InteractionHand.Right).ContinuousPressMenuButton;
        }

        public bool ContinuousPressTrigger()
        {
            return GetDevice(InteractionHand.Left).ContinuousPressTrigger ||
                   GetDevice(InteractionHand.Right).ContinuousPressTrigger;
        }

        public bool ContinuousPressTrigger(GameObject go)
        {
            // The left controller is checked first. An object that matches neither pointer yields
            // false, as in the other GameObject overloads.
            if (left_.IsThis(go))
            {
                return ContinuousPressTrigger(InteractionHand.Left);
            }

            return right_.IsThis(go) && ContinuousPressTrigger(InteractionHand.Right);
        }

        public bool PressedDownTrigger()
        {
            return GetDevice(InteractionHand.Left).PressedDownTrigger ||
                   GetDevice(InteractionHand.Right).PressedDownTrigger;
        }

        public bool PressedDownTrigger(GameObject go)
        {
            if (left_.IsThis(go))
            {
                return PressedDownTrigger(InteractionHand.Left);
            }

            return right_.IsThis(go) && PressedDownTrigger(InteractionHand.Right);
        }

        public bool PressedDownTrigger(InteractionHand hand)
        {
            return GetDevice(hand).PressedDownTrigger;
        }

        public bool PressedUpTrigger(InteractionHand hand)
        {
            return GetDevice(hand).PressedUpTrigger;
        }

        public bool PressedUpTrigger(GameObject go)
        {
            if (left_.IsThis(go))
            {
                return PressedUpTrigger(InteractionHand.Left);
            }

            return right_.IsThis(go) && PressedUpTrigger(InteractionHand.Right);
        }

        /// <summary>
        /// Returns true only when both cached touchpad states are Pressed. It then calls PressUp on
        /// both, consuming the press so it is not reported again.
        /// </summary>
        public bool PressedDownBothTouchpads()
        {
            var pressedDown = GetDevice(InteractionHand.Left).TouchpadActionState.State == InputActionState.Pressed &&
                              GetDevice(InteractionHand.Right).TouchpadActionState.State == InputActionState.Pressed;

            if (!pressedDown)
            {
                return false;
            }

            GetDevice(InteractionHand.Left).TouchpadActionState.PressUp();
            GetDevice(InteractionHand.Right).TouchpadActionState.PressUp();

            return true;
        }

        public bool PressedUpAnyTouchpad()
        {
            // Reads the live press-up flags, not the cached touchpad states that
            // PressedDownBothTouchpads uses.
            return GetDevice(InteractionHand.Left).PressedUpTouchpad || GetDevice(InteractionHand.Right).PressedUpTouchpad;
        }

        public bool ContinuousPressGrip(GameObject go)
        {
            if (left_.IsThis(go))
            {
                return GetDevice(InteractionHand.Left).ContinuousPressGrip;
            }

            if (right_.IsThis(go))
            {
                return GetDevice(InteractionHand.Right).ContinuousPressGrip;
            }

            return false;
        }

        public bool PressedUpGrip(InteractionHand hand)
        {
            return GetDevice(hand).PressedUpGrip;
        }

        public bool PressedUpGrip()
        {
            return GetDevice(InteractionHand.Left).PressedUpGrip || GetDevice(InteractionHand.Right).PressedUpGrip;
        }

        public bool PressTouchpad(InteractionHand hand)
        {
            return GetDevice(hand).PressedTouchpad;
        }

        public bool PressTouchpad()
        {
            return GetDevice(InteractionHand.Left).PressedTouchpad || GetDevice(InteractionHand.Right).PressedTouchpad;
        }

        public bool IsLeft(GameObject go)
        {
            return left_.IsThis(go);
        }

        public bool IsRight(GameObject go)
        {
            return right_.IsThis(go);
        }

        public bool IsEitherLeftOrRight(GameObject gameObject)
        {
            return IsRight(gameObject) || IsLeft(gameObject);
        }

        public IInputDevice GetLeft()
        {
            return left_;
        }

        public IInputDevice GetRight()
        {
            return right_;
        }

        public IInputDevice GetDevice(GameObject gameObject)
        {
            // Checks the right controller first, unlike the button queries. Returns null for an
            // object that matches neither controller.
            if (IsRight(gameObject))
            {
                return right_;
            }

            return IsLeft(gameObject) ? left_ : null;
        }

        public bool IsReady()
        {
            // True only when both controllers report Ready.
            return left_.Ready() && right_.Ready();
        }

        private IInputDevice GetDevice(InteractionHand hand)
        {
            // Any hand value other than Left, including values outside the named ones, maps to the
            // right controller.
            return hand == InteractionHand.Left ? left_ : right_;
        }
    }
}
