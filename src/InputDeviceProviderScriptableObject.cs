/*
 * Holds left and right controllers for both SteamVR and Oculus and returns whichever pair matches
 * the selector's platform. Each pair can be read as IInputDevice or as IInputDevicePhysics. The
 * choice is made on every property read, not cached. Init must run first, or every getter fails on
 * the null selector. Any platform other than SteamVR gets the Oculus devices.
 */
using UnityEngine;

namespace TorlaNor
{
    [CreateAssetMenu]
    public class InputDeviceProviderScriptableObject : ScriptableObject
    {
        IPlatformSelector platformSelector_;

        public InputDevice SteamVrLeftInputDevice { get; set; }
        public InputDevice SteamVrRightInputDevice { get; set; }

        public OvrInputDevice OvrLeftInputDevice { get; set; }
        public OvrInputDevice OvrRightInputDevice { get; set; }

        public void Init(IPlatformSelector platformSelector)
        {
            platformSelector_ = platformSelector;
        }

        public IInputDevice LeftInputDevice
        {
            get
            {
                if (platformSelector_.SelectedPlatform == Platform.SteamVR) { return SteamVrLeftInputDevice; }
                else { return OvrLeftInputDevice; }
            }
        }

        public IInputDevice RightInputDevice
        {
            get
            {
                if (platformSelector_.SelectedPlatform == Platform.SteamVR) { return SteamVrRightInputDevice; }
                else { return OvrRightInputDevice; }
            }
        }

        /// <summary>
        /// Returns the same objects as the input-device getters, seen through the physics
        /// interface.
        /// </summary>
        public IInputDevicePhysics LeftInputDevicePhysics
        {
            get
            {
                if (platformSelector_.SelectedPlatform == Platform.SteamVR) { return SteamVrLeftInputDevice; }
                else { return OvrLeftInputDevice; }
            }
        }

        public IInputDevicePhysics RightInputDevicePhysics
        {
            get
            {
                if (platformSelector_.SelectedPlatform == Platform.SteamVR) { return SteamVrRightInputDevice; }
                else { return OvrRightInputDevice; }
            }
        }

    }
}
