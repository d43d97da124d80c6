/*
 * Runs the minimap: spawns minimap sources, keeps their scale in step with the zoom range and
 * turns a heading arrow toward where the VR camera faces. Init must run first, because it creates
 * SharedRes, hands the input devices to the zoom buttons and video child, and takes the range from
 * the zoom controller. TrySetActivation and CreateNewMinimapSource need the state Init sets up.
 * Range changes rescale each source in Sources and then refresh its indicators.
 */
using TorlaNor.Core;
using System.Collections.Generic;
using UnityEngine;

namespace TorlaNor
{
    class MinimapBehaviour : MonoBehaviour, IMinimapBehaviour, ISurface
    {
        [SerializeField]
        private GameObject minimapMainGameObject;
        [SerializeField]
        private GameObject minimapSourcePrefab;
        [SerializeField]
        private Transform minimapSourcesParent;
        [SerializeField]
        private Transform mainSourcesParent;
        [SerializeField]
        private Transform minimapPlane;
        [SerializeField]
        private GameObject zoomButtons;

        [Header("Arrow:"), SerializeField]
        private CameraProviderScriptableObject cameraProviderScriptableObject;
        [SerializeField]
        private Transform arrow;

        /// <summary>
        /// Divided by the current range to get each source's scale, so a wider range makes sources
        /// smaller.
        /// </summary>
        private const float MINIMAP_DISTANCE_DOWNSCALE = 0.15f;

        private IInputDevices inputDevices_;
        private IVideoPlayer videoPlayer_;
        private IMinimapRange minimapRange_;
        private Quaternion arrowRotation_;
        private ButtonBehaviour[] buttonBehaviours_;

        /// <summary>
        /// Stays null until assigned, and the loops below then do nothing.
        /// </summary>
        public Stack<IMinimapSource> Sources { private get; set; }
        public ISharedResource SharedRes { get; private set; }

        public void OnRangeChanged(float range)
        {
            if (Sources == null)
                return;

            foreach (IMinimapSource source in Sources)
                source.Behaviour.SetRange(MINIMAP_DISTANCE_DOWNSCALE / range);

            UpdateMinimapSourceIndicators();
        }

        public Transform MinimapSourcesParent
        {
            get
            {
                return minimapSourcesParent;
            }
        }

        public bool IsActive
        {
            get { return minimapMainGameObject.activeSelf; }
        }

        public bool TrySetActivation(bool activation)
        {
            // The minimap can only switch while nobody holds the shared resource; otherwise its
            // current state is returned unchanged.
            if (SharedRes.HasNoHolder())
            {
                minimapMainGameObject.SetActive(activation);
                return activation;
            }

            return minimapMainGameObject.activeSelf;
        }

        public IMinimapSourceBehaviour CreateNewMinimapSource()
        {
            GameObject minimapSourceGameobject = Instantiate(minimapSourcePrefab, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
            minimapSourceGameobject.transform.SetParent(minimapSourcesParent, false);

            MinimapSourceBehaviour minimapSourceBehaviour = minimapSourceGameobject.GetComponent<MinimapSourceBehaviour>();
            minimapSourceBehaviour.SetMainSourcesParent(mainSourcesParent);
            minimapSourceBehaviour.SetPlane(minimapPlane);
            // New sources start at the current zoom range, so they match sources that were
            // rescaled in OnRangeChanged.
            minimapSourceBehaviour.SetRange(MINIMAP_DISTANCE_DOWNSCALE / minimapRange_.Range);

            return minimapSourceBehaviour;
        }
                
        public void Init(IInputDevices inputDevices, IVideoPlayer videoPlayer, IProjectSettings settings)
        {
            SharedRes = new SharedResource();
            inputDevices_ = inputDevices;
            videoPlayer_ = videoPlayer;

            foreach (var surfaceCursorBehaviour in zoomButtons.GetComponentsInChildren<SurfaceCursorBehaviour>())
                surfaceCursorBehaviour.Init(inputDevices_);

            // MinimapVideoBehaviour and MinimapZoomBehaviour must be on this same GameObject, or
            // GetComponent returns null and Init throws.
            GetComponent<MinimapVideoBehaviour>().Init(videoPlayer_, inputDevices_, settings);

            MinimapZoomBehaviour minimapZoomBehaviour = GetComponent<MinimapZoomBehaviour>();
            minimapZoomBehaviour.Init(this);
            // This assignment is what gives CreateNewMinimapSource the range it divides by.
            minimapRange_ = minimapZoomBehaviour.MinimapZoomController;
        }

        public void UpdateMinimapSourceIndicators()
        {
            if (Sources == null)
                return;

            foreach (IMinimapSource source in Sources)
                source.Behaviour.SetIndicatorTransforms();
        }

        private void Update()
        {
            if (IsActive)
            {
                // Copies only the yaw from the camera's heading into the arrow's current rotation.
                Quaternion lookRotation = Quaternion.LookRotation(cameraProviderScriptableObject.VrCamera.transform.forward, Vector3.up);

                // The arrow's existing pitch and roll are kept, and only y comes from the camera.
                var arrowAngles = arrow.rotation.eulerAngles;
                arrowAngles.y = lookRotation.eulerAngles.y;
                arrowRotation_ = Quaternion.Euler(arrowAngles);
                arrow.rotation = arrowRotation_;
            }
        }

        public void InteractionAllowed(InteractionHand hand, bool isAllowed)
        {
            // Rescans the buttons, including inactive ones, on every call, so buttons added since
            // the last call are covered.
            buttonBehaviours_ = gameObject.GetComponentsInChildren<ButtonBehaviour>(true);
            foreach (var button in buttonBehaviours_)
            {
                switch (hand)
                {
                    case InteractionHand.Left:
                        button.Controller.InteractionAllowedLeftHand = isAllowed;
                        break;
                    case InteractionHand.Right:
                        button.Controller.InteractionAllowedRightHand = isAllowed;
                        break;
                    // Any other hand value leaves every button unchanged.
                    default:
                        break;
                }
            }
        }
    }
}
