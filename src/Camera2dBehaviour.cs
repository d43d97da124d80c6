/*
 * Switches between the flat screen camera, the equirectangular video screen and the VR camera. It
 * also exposes the screen-view objects, the AVPro uGUI display, the high-resolution camera and the
 * background screen layout to other code. Activating the equirectangular view turns the screen
 * camera off. Deactivating the screen camera turns on the VR camera from the shared camera
 * provider, but activating it does not turn the VR camera off.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;

namespace TorlaNor
{
    public class Camera2dBehaviour : MonoBehaviour, ICamera2d
    {
        [SerializeField] private CameraProviderScriptableObject cameraProviderScriptableObject;
        [SerializeField] private Camera screenCamera;
        [SerializeField] private Camera highResCamera;
        [SerializeField] private GameObject highResCameraObj;
        [SerializeField] private GameObject screenView;
        [SerializeField] private GameObject equirectangularVideoScreen;
        [SerializeField] private DisplayUGUI displayUgui;
        [SerializeField] private BackgroundVideoScreenBehaviour backgroundVideoScreenBehaviour;
        public GameObject ScreenView
        {
            get { return screenView; }
        }

        public GameObject EquirectangularVideoScreen
        {
            get { return equirectangularVideoScreen; }
        }

        public DisplayUGUI DisplayUGUI
        {
            get { return displayUgui; }
        }

        public GameObject HighResCameraObj
        {
            get { return highResCameraObj; }
        }

        public Camera HighResCamera
        {
            get { return highResCamera; }
        }

        public BackgroundVideoScreenBehaviour BackgroundVideoScreenBehaviour
        {
            get { return backgroundVideoScreenBehaviour; }
        }

        /// <summary>
        /// Reads and writes only the screen camera's field of view; the high-resolution camera is
        /// left unchanged.
        /// </summary>
        public float FieldOfView
        {
            get { return screenCamera.fieldOfView; }
            set { screenCamera.fieldOfView = value; }
        }

        public void ActivateScreenCamera()
        {
            screenCamera.gameObject.SetActive(true);
        }

        public void DeactivateScreenCamera()
        {
            screenCamera.gameObject.SetActive(false);
            cameraProviderScriptableObject.VrCamera.gameObject.SetActive(true);
        }

        public void ActivateEquirectangularCamera()
        {
            equirectangularVideoScreen.SetActive(true);
            screenCamera.gameObject.SetActive(false);
        }

        /// <summary>
        /// Leaves the screen camera off; ActivateScreenCamera has to be called to bring it back.
        /// </summary>
        public void DeactivateEquirectangularCamera()
        {
            equirectangularVideoScreen.SetActive(false);
        }

        /// <summary>
        /// The full world transform of the screen camera, including its parents' position, rotation
        /// and scale.
        /// </summary>
        public Matrix4x4 GetLocalToWorldMatrixForScreenCamera()
        {
            return screenCamera.transform.localToWorldMatrix;
        }
    }
}
