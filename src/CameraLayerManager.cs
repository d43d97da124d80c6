/*
 * Shows and hides help overlays by setting and clearing layer bits in the culling mask of the VR
 * camera held by a serialized provider asset. There are nine overlay layers: one console overlay,
 * plus a general, grip, trigger and mode overlay for each hand. Show methods OR a bit in and Hide
 * methods clear it, so repeats are harmless and other layers keep their state. ShowAll and HideAll
 * cover all nine; of the single hides, only the grip, trigger and mode ones are public.
 */
namespace TorlaNor
{
    using UnityEngine;

    public class CameraLayerManager : MonoBehaviour, ICameraLayerManager
    {
        /// <summary>
        /// The camera is read from the provider on every call, so replacing VrCamera on the asset
        /// takes effect at the next show or hide.
        /// </summary>
        [SerializeField] private CameraProviderScriptableObject cameraProviderScriptableObject;

        void HideConsoleHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~ConsoleHelpOverlay();
        }

        void HideLeftDeviceHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~LeftDeviceHelpOverlay();
        }

        void HideRightDeviceHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~RightDeviceHelpOverlay();
        }

        /// <summary>
        /// Public so that one hand's grip overlay can be hidden on its own. The matching show is
        /// private, so the overlay only comes back through ShowAll.
        /// </summary>
        public void HideLeftDeviceGripHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~LeftDeviceGripHelpOverlay();
        }

        public void HideRightDeviceGripHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~RightDeviceGripHelpOverlay();
        }

        /// <summary>
        /// Trigger overlays follow the same rule: they can be hidden singly but are shown again
        /// only by ShowAll.
        /// </summary>
        public void HideLeftDeviceTriggerHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~LeftDeviceTriggerHelpOverlay();
        }

        public void HideRightDeviceTriggerHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~RightDeviceTriggerHelpOverlay();
        }

        /// <summary>
        /// The Mode methods use the Tool layer helpers, which look up the DeviceHelpOverlay...Mode
        /// layer names.
        /// </summary>
        public void HideLeftDeviceModeHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~LeftDeviceToolHelpOverlay();
        }

        public void HideRightDeviceModeHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask &= ~RightDeviceToolHelpOverlay();
        }

        void ShowConsoleHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= ConsoleHelpOverlay();
        }

        void ShowLeftDeviceHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= LeftDeviceHelpOverlay();
        }

        void ShowRightDeviceHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= RightDeviceHelpOverlay();
        }

        void ShowLeftDeviceGripHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= LeftDeviceGripHelpOverlay();
        }

        void ShowRightDeviceGripHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= RightDeviceGripHelpOverlay();
        }

        void ShowLeftDeviceTriggerHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= LeftDeviceTriggerHelpOverlay();
        }

        void ShowRightDeviceTriggerHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= RightDeviceTriggerHelpOverlay();
        }

        void ShowLeftDeviceModeHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= LeftDeviceToolHelpOverlay();
        }

        void ShowRightDeviceModeHelpOverlay()
        {
            cameraProviderScriptableObject.VrCamera.cullingMask |= RightDeviceToolHelpOverlay();
        }

        /// <summary>
        /// Turns on all nine overlays, including any that were hidden singly before.
        /// </summary>
        public void ShowAll()
        {
            ShowConsoleHelpOverlay();
            ShowLeftDeviceHelpOverlay();
            ShowRightDeviceHelpOverlay();
            ShowLeftDeviceGripHelpOverlay();
            ShowRightDeviceGripHelpOverlay();
            ShowLeftDeviceTriggerHelpOverlay();
            ShowRightDeviceTriggerHelpOverlay();
            ShowLeftDeviceModeHelpOverlay();
            ShowRightDeviceModeHelpOverlay();
        }

        /// <summary>
        /// Clears all nine overlay bits; other layers in the VR camera's mask are untouched.
        /// </summary>
        public void HideAll()
        {
            HideConsoleHelpOverlay();
            HideLeftDeviceHelpOverlay();
            HideRightDeviceHelpOverlay();
            HideLeftDeviceGripHelpOverlay();
            HideRightDeviceGripHelpOverlay();
            HideLeftDeviceTriggerHelpOverlay();
            HideRightDeviceTriggerHelpOverlay();
            HideLeftDeviceModeHelpOverlay();
            HideRightDeviceModeHelpOverlay();
        }

        /// <summary>
        /// Each helper maps a layer name to a one-bit mask, e.g. index 10 gives 1024. The console
        /// overlay uses the layer named HelpOverlay.
        /// </summary>
        static int ConsoleHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("HelpOverlay");
        }

        /// <summary>
        /// Left and right overlays sit on separate layers, so each hand's hints can be hidden
        /// independently.
        /// </summary>
        static int LeftDeviceHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("DeviceHelpOverlayLeft");
        }

        static int RightDeviceHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("DeviceHelpOverlayRight");
        }

        static int LeftDeviceGripHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("DeviceHelpOverlayLeftGrip");
        }

        static int RightDeviceGripHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("DeviceHelpOverlayRightGrip");
        }

        static int LeftDeviceTriggerHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("DeviceHelpOverlayLeftTrigger");
        }

        static int RightDeviceTriggerHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("DeviceHelpOverlayRightTrigger");
        }

        /// <summary>
        /// Returns the bit of the layer named DeviceHelpOverlayLeftMode; the right-hand helper
        /// below does the same for the right side.
        /// </summary>
        static int LeftDeviceToolHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("DeviceHelpOverlayLeftMode");
        }

        static int RightDeviceToolHelpOverlay()
        {
            return 1 << LayerMask.NameToLayer("DeviceHelpOverlayRightMode");
        }
    }
}
