/*
 * Moves this object to the VR camera's world position and rotation every frame. The camera
 * transform is read from the provider asset in OnEnable, so it is looked up again each time the
 * component is re-enabled.
 */
using UnityEngine;

namespace TorlaNor
{
    public class HighResCameraBehaviour : MonoBehaviour
    {
        [SerializeField]
        private CameraProviderScriptableObject cameraProviderScriptableObject = null;

        private Transform hmdTransform_;

        private void OnEnable()
        {
            hmdTransform_ = cameraProviderScriptableObject.VrCamera.transform;
        }

        private void Update()
        {
            transform.SetPositionAndRotation(hmdTransform_.position, hmdTransform_.rotation);
        }
    }
}
