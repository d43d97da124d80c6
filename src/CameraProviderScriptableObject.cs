/*
 * Holds references to the SteamVR and Oculus camera rigs and to the components that need the
 * active camera, and wires them to whichever platform the selector reports. All properties must be
 * assigned before Init runs, because Init activates one rig, deactivates the other, and points
 * both sphere-video stereo materials and the screenshot tool at the chosen camera. CameraRig and
 * VrCamera read the selector on every access, so they throw a NullReferenceException until Init
 * has stored it.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;

namespace TorlaNor
{
    [CreateAssetMenu]
    public class CameraProviderScriptableObject : ScriptableObject
    {
        IPlatformSelector platformSelector_;

        public UpdateStereoMaterial SphereVideoUpdateStereoMaterial { get; set; }
        public UpdateStereoMaterial SphereVideoMonoUpdateStereoMaterial { get; set; }
        public ScreenshotCompanion ScreenshotCompanionCamera { get; set; }

        public GameObject SteamVrCameraRig { get; set; }
        public Camera SteamVrCamera { get; set; }

        public GameObject OvrCameraRig { get; set; }
        public Camera OvrCamera { get; set; }
        public Camera SleepCam { get; set; }

        public GameObject CameraRig
        {
            get { return platformSelector_.SelectedPlatform == Platform.SteamVR ? SteamVrCameraRig : OvrCameraRig; }
        }
        public Camera VrCamera
        {
            get { return platformSelector_.SelectedPlatform == Platform.SteamVR ? SteamVrCamera : OvrCamera; }
        }

        public void Init(IPlatformSelector platformSelector)
        {
            platformSelector_ = platformSelector;

            if (platformSelector.SelectedPlatform == Platform.SteamVR)
            {
                SteamVrCameraRig.SetActive(true);
                OvrCameraRig.SetActive(false);
                SphereVideoUpdateStereoMaterial._camera = SteamVrCamera;
                SphereVideoMonoUpdateStereoMaterial._camera = SteamVrCamera;
                // Only the first screenshot entry is retargeted, so that list must hold at least
                // one element.
                ScreenshotCompanionCamera.list[0].cam = SteamVrCamera.gameObject;
            }
            else
            {
                // Any platform other than SteamVR takes this Oculus branch.
                SteamVrCameraRig.SetActive(false);
                OvrCameraRig.SetActive(true);

                // Each call to Init adds another pair of handlers: the sleep camera turns off when
                // the headset is put on and back on when it is taken off.
                OVRManager.HMDMounted += () =>
                {
                    SleepCam.enabled = false;
                };
                OVRManager.HMDUnmounted += () =>
                {
                    SleepCam.enabled = true;
                };

                // Covers a headset that is already off at startup, when no unmount event would
                // arrive to enable the sleep camera.
                if (!OVRPlugin.userPresent) { SleepCam.enabled = true; }

                SphereVideoUpdateStereoMaterial._camera = OvrCamera;
                SphereVideoMonoUpdateStereoMaterial._camera = OvrCamera;
                ScreenshotCompanionCamera.list[0].cam = OvrCamera.gameObject;
            }
        }
    }
}
