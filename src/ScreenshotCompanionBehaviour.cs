using UnityEngine;

namespace TorlaNor
{
    /// <summary>
    /// Component for the ScreenshotCompanion prefab
    /// </summary>
    public class ScreenshotCompanionBehaviour : MonoBehaviour
    {
        [SerializeField] private ScreenshotCompanion screenshotCompanionCamera;
        
        /// <summary>
        /// Initialize screenshot companion camera
        /// </summary>
        /// <param name="cameraProviderScriptableObject">The scriptableobject reference for the cameras.</param>
        public void Init(CameraProviderScriptableObject cameraProviderScriptableObject)
        {
            // Hands the serialized camera to the shared provider, so other components reach it
            // through that asset.
            cameraProviderScriptableObject.ScreenshotCompanionCamera = screenshotCompanionCamera;
        }
    }
}
