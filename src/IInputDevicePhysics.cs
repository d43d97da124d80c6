/*
 * Offers the physical side of a controller (handle, position, forward vector, touchpad axis, hand
 * and haptics) plus its display behaviours, without any button state. Each member has the same
 * name and type as one on IInputDevice, although neither interface extends the other, so one class
 * can implement both.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public interface IInputDevicePhysics
    {
        GameObject DeviceHandle { get; }
        Vector3 Position { get; }
        Vector3 ForwardVector { get; }
        Vector2 Axis { get; }
        void StartHapticFeedback();
        void StopHapticFeedback();
        void TriggerHapticFeedbackPulse();
        IHand Hand { get; }
        IAutomationModeTouchpadBehaviour AutomationModeTouchpadBehaviour { get; }
        IDeviceVisualStateBehaviour VisualStateBehaviour { get; }
        IDeviceInfoBehaviour DeviceInfoBehaviour { get; }
        ITouchpadDescription TouchpadDescription { get; }
    }
}
