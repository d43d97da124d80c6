// Stand-in for the Valve.VR types of the SteamVR plug-in (openvr_api.cs) that the project uses
// besides its own src/Valve/VR/IVRSettings.cs: OpenVR.System with CVRSystem, EVRButtonId,
// TrackedDevicePose_t and EVRTrackedCameraFrameType. No OpenVR runtime is there: no device is
// tracked unless a test sets a device's class. Own code, written from the project's callers.

using System.Collections.Generic;

namespace Valve.VR
{
    /// <summary>
    /// The controller's buttons. The touchpad is axis 0 and the trigger axis 1, so those names
    /// share their values.
    /// </summary>
    public enum EVRButtonId
    {
        k_EButton_ApplicationMenu = 1,
        k_EButton_Grip = 2,
        k_EButton_Axis0 = 10,
        k_EButton_Axis1 = 11,
        k_EButton_SteamVR_Touchpad = k_EButton_Axis0,
        k_EButton_SteamVR_Trigger = k_EButton_Axis1,
    }

    /// <summary>A camera frame's kind; the project only names the type (in a frame header).</summary>
    public enum EVRTrackedCameraFrameType
    {
    }

    /// <summary>A device's pose; the project only names the type (in a frame header).</summary>
    public struct TrackedDevicePose_t
    {
    }

    /// <summary>The OpenVR system interface: which class of device sits at each index.</summary>
    public class CVRSystem
    {
        private readonly Dictionary<uint, ETrackedDeviceClass> classes_ = new Dictionary<uint, ETrackedDeviceClass>();

        /// <summary>Invalid (no device) unless SetTrackedDeviceClass said otherwise.</summary>
        public ETrackedDeviceClass GetTrackedDeviceClass(uint unDeviceIndex)
        {
            return classes_.TryGetValue(unDeviceIndex, out var deviceClass) ? deviceClass : ETrackedDeviceClass.Invalid;
        }

        /// <summary>Test hook: puts a device of that class at the index (Invalid removes it).</summary>
        public void SetTrackedDeviceClass(uint unDeviceIndex, ETrackedDeviceClass deviceClass)
        {
            if (deviceClass == ETrackedDeviceClass.Invalid)
            {
                classes_.Remove(unDeviceIndex);
            }
            else
            {
                classes_[unDeviceIndex] = deviceClass;
            }
        }
    }

    public static class OpenVR
    {
        private static readonly CVRSystem system_ = new CVRSystem();

        /// <summary>The one system interface, never null here.</summary>
        public static CVRSystem System
        {
            get { return system_; }
        }
    }
}
