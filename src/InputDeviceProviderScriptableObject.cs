using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Returns the left and right controllers of the selected platform as IInputDevice or
    /// IInputDevicePhysics; Init must run before any getter.
    /// </summary>
    [CreateAssetMenu]
    public class InputDeviceProviderScriptableObject : ScriptableObject
    {
        IPlatformSelector platformSelector_;

        public InputDevice steamVrLeftInputDevice { get; set; }
        public InputDevice steamVrRightInputDevice { get; set; }

        public OvrInputDevice ovrLeftInputDevice { get; set; }
        public OvrInputDevice ovrRightInputDevice { get; set; }

        public void Init(IPlatformSelector platformSelector)
        {
            platformSelector_ = platformSelector;
        }

        public IInputDevice LeftInputDevice
        {
            get
            {
                if (platformSelector_.SelectedPlatform == Platform.SteamVR) { return steamVrLeftInputDevice; }
                else { return ovrLeftInputDevice; }
            }
        }

        public IInputDevice RightInputDevice
        {
            get
            {
                if (platformSelector_.SelectedPlatform == Platform.SteamVR) { return steamVrRightInputDevice; }
                else { return ovrRightInputDevice; }
            }
        }

        public IInputDevicePhysics LeftInputDevicePhysics
        {
            get
            {
                if (platformSelector_.SelectedPlatform == Platform.SteamVR) { return steamVrLeftInputDevice; }
                else { return ovrLeftInputDevice; }
            }
        }

        public IInputDevicePhysics RightInputDevicePhysics
        {
            get
            {
                if (platformSelector_.SelectedPlatform == Platform.SteamVR) { return steamVrRightInputDevice; }
                else { return ovrRightInputDevice; }
            }
        }

    }
}
