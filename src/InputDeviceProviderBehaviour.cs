/*
 * Publishes the left and right controller components for SteamVR and Oculus, set in the Inspector,
 * into a shared scriptable object. Other code can then reach them through that object.
 */
using TorlaNor;
using UnityEngine;

namespace TorlaNor
{
    public class InputDeviceProviderBehaviour : MonoBehaviour
    {
        [Header("SteamVR:")]
        [SerializeField]
        private InputDevice steamVrLeftInputDevice;
        [SerializeField]
        private InputDevice steamVrRightInputDevice;

        [Header("OculusVR:")]
        [SerializeField]
        private OvrInputDevice ovrLeftInputDevice;
        [SerializeField]
        private OvrInputDevice ovrRightInputDevice;

        /// <summary>
        /// Copies the four references as they stand. An unassigned field arrives as null, and a
        /// second call overwrites the earlier values.
        /// </summary>
        public void Init(InputDeviceProviderScriptableObject inputDeviceProviderScriptableObject)
        {
            inputDeviceProviderScriptableObject.SteamVrLeftInputDevice = steamVrLeftInputDevice;
            inputDeviceProviderScriptableObject.SteamVrRightInputDevice = steamVrRightInputDevice;
            inputDeviceProviderScriptableObject.OvrLeftInputDevice = ovrLeftInputDevice;
            inputDeviceProviderScriptableObject.OvrRightInputDevice = ovrRightInputDevice;
        }
    }
}
