/*
 * Picks SteamVR when the loaded XR device name contains "OpenVR" and Oculus otherwise, then passes
 * itself to the camera provider and then the input device provider so both can read the selection.
 */
using UnityEngine;
using UnityEngine.XR;

namespace TorlaNor
{
    public class PlatformSelector : IPlatformSelector
    {
        public Platform SelectedPlatform { get; private set; }

        public PlatformSelector(
            InputDeviceProviderScriptableObject inputDeviceProviderScriptableObject,
            CameraProviderScriptableObject cameraProviderScriptableObject)
        {
            SelectedPlatform =
                XRSettings.loadedDeviceName.Contains("OpenVR")
                    ? Platform.SteamVR
                    : Platform.Oculus;

            cameraProviderScriptableObject.Init(this);
            inputDeviceProviderScriptableObject.Init(this);
        }
    }
}
