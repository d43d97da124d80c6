/*
 * Hands the scene's SteamVR rig and camera, Oculus rig and camera, and a sleep camera, all set in
 * the Inspector, to a shared scriptable object. Other code can then reach them through that
 * object.
 */
using TorlaNor;
using UnityEngine;

namespace TorlaNor
{
    public class CameraProviderBehaviour : MonoBehaviour
    {
        [Header("SteamVR:")]
        [SerializeField]
        private GameObject steamVrCameraRig;

        [SerializeField]
        private Camera steamVrCamera;

        [Header("OculusVR:")]
        [SerializeField]
        private GameObject ovrCameraRig;

        [SerializeField]
        private Camera OvrCamera;

        [SerializeField]
        private Camera sleepCam;

        /// <summary>
        /// Copies the five references as they stand. An unassigned field arrives as null, and a
        /// second call overwrites the earlier values.
        /// </summary>
        public void Init(CameraProviderScriptableObject cameraProviderScriptableObject)
        {
            cameraProviderScriptableObject.SteamVrCameraRig = steamVrCameraRig;
            cameraProviderScriptableObject.SteamVrCamera = steamVrCamera;
            cameraProviderScriptableObject.OvrCameraRig = ovrCameraRig;
            cameraProviderScriptableObject.OvrCamera = OvrCamera;
            cameraProviderScriptableObject.SleepCam = sleepCam;
        }
    }
}
