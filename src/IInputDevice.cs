/*
 * Exposes one controller's button states, axes, pose and haptics, along with its display
 * behaviours, hand and hardware type. Trigger, grip and menu button each have a pressed-down, a
 * pressed-up and a continuous flag. The touchpad instead has a pressed flag, a pressed-up flag and
 * a touched flag, plus a cached action state. IsThis tests a GameObject against the device, and
 * both IsThis and Ready answer with a bool.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public interface IInputDevice
    {
        bool ContinuousPressTrigger { get; }
        bool PressedDownTrigger { get; }
        bool PressedUpTrigger { get; }

        bool ContinuousPressGrip { get; }
        bool PressedDownGrip { get; }
        bool PressedUpGrip { get; }

        bool PressedTouchpad { get; }
        bool PressedUpTouchpad { get; }
        bool TouchedTouchpad { get; }

        bool PressedDownMenuButton { get; }
        bool PressedUpMenuButton { get; }
        bool ContinuousPressMenuButton { get; }

        /// <summary>
        /// The touchpad is also described through the cached action state and a description object,
        /// apart from the Axis vector below.
        /// </summary>
        ICachedInputAction TouchpadActionState { get; }
        IDeviceInfoBehaviour DeviceInfoBehaviour { get; }
        IDeviceVisualStateBehaviour VisualStateBehaviour { get; }
        ITouchpadDescription TouchpadDescription { get; }
        IAutomationModeTouchpadBehaviour AutomationModeTouchpadBehaviour { get; }
        /// <summary>
        /// DeviceHandle is the Unity GameObject for this device, the kind of object that IsThis
        /// takes.
        /// </summary>
        GameObject DeviceHandle { get; }
        IHand Hand { get; }
        VrHardwareType VrHardware { get; }

        Vector2 TriggerAxis { get; }
        Vector2 Axis { get; }
        Vector3 Position { get; }
        Vector3 ForwardVector { get; }

        /// <summary>
        /// Haptics come as a start and stop pair plus a single pulse call, and none of these takes
        /// a parameter.
        /// </summary>
        void StartHapticFeedback();
        void StopHapticFeedback();
        void TriggerHapticFeedbackPulse();
        void SetInteractionHand(InteractionHand whichHand);
        bool IsThis(GameObject go);
        bool Ready();
    }
}
