using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Component for the SphereVideoStereoBehaviour
    /// </summary>
    public class SphereVideoStereoBehaviour : MonoBehaviour
    {
        [SerializeField] private RenderHeads.Media.AVProVideo.UpdateStereoMaterial sphereVideoUpdateStereoMaterial;
        [SerializeField] private RenderHeads.Media.AVProVideo.UpdateStereoMaterial sphereVideoMonoUpdateStereoMaterial;

        /// <summary>
        /// Initialize the sphere video stereo materials
        /// </summary>
        /// <param name="cameraProviderScriptableObject">The scriptableobject reference for the cameras.</param>
        public void Init(CameraProviderScriptableObject cameraProviderScriptableObject)
        {
            // The mono and stereo material updaters are registered together so the provider can
            // reach both.
            cameraProviderScriptableObject.SphereVideoUpdateStereoMaterial = sphereVideoUpdateStereoMaterial;
            cameraProviderScriptableObject.SphereVideoMonoUpdateStereoMaterial = sphereVideoMonoUpdateStereoMaterial;
        }
    }
}
