/*
 * A hand-held volume fader that is spawned at the controller's height and kept turned toward the
 * VR camera's yaw. Spawn records the current slider value and the device position. SetLevel then
 * turns vertical hand movement since the spawn into a normalized level, writes it to the slider
 * and the source, and scales the over- and under-level bars by how far the level goes past the
 * range. Each Update eases the fader's yaw toward the camera.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class MainSpaceFaderBehaviour : MonoBehaviour, IMainSpaceFaderBehaviour, IShowableBehaviour
    {
        private const float FADER_PIXEL_HEIGHT = 3420f;

        [SerializeField]
        private Slider normalizedVolumeSlider;

        [SerializeField]
        private UnityEngine.UI.Text dbVolumeText;

        [SerializeField]
        private Transform offsetTransform;

        [SerializeField]
        private GameObject handle;

        [SerializeField]
        private UnityEngine.UI.Text nameText;

        [SerializeField]
        private Image meteringImage;

        [SerializeField]
        private Image clippingImage;

        [SerializeField]
        private Image overLevelImage;

        [SerializeField]
        private Image underLevelImage;

        [SerializeField]
        private CameraProviderScriptableObject cameraProviderScriptableObject;

        [SerializeField]
        private bool isLeft;

        [SerializeField]
        private Transform zero;

        /// <summary>
        /// Slider value captured at Spawn; each drag level is added to it.
        /// </summary>
        private float startValue_;

        /// <summary>
        /// World corners of the slider, refreshed in OnEnable. Index 0 is bottom-left and index 2
        /// is top-right, so their y difference is the slider's world height.
        /// </summary>
        private readonly Vector3[] sliderCorners_ = new Vector3[4];

        private Vector3 startPosition_ = Vector3.zero;

        private DiscreteMeter discreteMeter_;
        [SerializeField]
        private float scaling = 1f;

        public bool IsClipping { set => clippingImage.gameObject.SetActive(value); }
        /// <summary>
        /// Maps a normalized value onto a span of FADER_PIXEL_HEIGHT centred on zero, for example 0
        /// gives -1710, 0.5 gives 0 and 0.75 gives 855.
        /// </summary>
        public float ZeroDbPosition
        {
            set
            {
                var position = zero.localPosition;
                position.y = FADER_PIXEL_HEIGHT * (value - 0.5f);
                zero.localPosition = position;
            }
        }

        private void OnEnable()
        {
            normalizedVolumeSlider.GetComponent<RectTransform>().GetWorldCorners(sliderCorners_);
        }

        private void Start()
        {
            // The left-hand fader mirrors its offset.
            if(isLeft)
            {
                ReverseOffset();
            }
        }
        private void Update()
        {
            MoveFaderInView();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
        public void SetMeterValue(float meterValue)
        {
            // Created on the first call and reused afterwards.
            if (discreteMeter_ == null)
            {
                discreteMeter_ = new DiscreteMeter(23);
            }
            meteringImage.fillAmount = discreteMeter_.Clamp(meterValue);
        }

        public void ResetClipping(IMainSpaceSourceBehaviour sourceBehaviour)
        {
            sourceBehaviour.ResetClipping();
            clippingImage.gameObject.SetActive(false);
        }

        private void ReverseOffset()
        {
            var lPosition = offsetTransform.localPosition;
            var lRotation = offsetTransform.localRotation.eulerAngles;
            // Mirrors across x, for example x 0.2 with yaw 30 becomes x -0.2 with yaw -30.
            lPosition.x = -lPosition.x;
            lRotation.y = -lRotation.y;
            offsetTransform.localPosition = lPosition;
            offsetTransform.localRotation = Quaternion.Euler(lRotation.x, lRotation.y, lRotation.z);
        }

        public void SetFaderSlider(float level)
        {
            normalizedVolumeSlider.value = level;
        }
        public void SetTrackName(string name)
        {
            nameText.text = name;
        }

        public void SetLevel(IMainSpaceSourceBehaviour sourceBehaviour, Vector3 devicePosition)
        {
            // Vertical hand movement since Spawn, divided by scaling and then by the slider's
            // height. With a height of 0.4, a rise of 0.1, scaling 1 and a start value of 0.5, the
            // result is 0.25 + 0.5 = 0.75.
            var relative = (devicePosition.y - startPosition_.y) / scaling;

            var normalized = relative / (sliderCorners_[2].y - sliderCorners_[0].y);
            var level = normalized + startValue_;

            // The Slider clamps its value to its own range. Level keeps the unclamped sum, so the
            // bars can show the overshoot.
            normalizedVolumeSlider.value = normalized + startValue_;

            sourceBehaviour.SetLevel(normalizedVolumeSlider.value);
            SetOverUnderLeveling(level);
        }

        public void SetLevelDbText(string dbLevel)
        {
            dbVolumeText.SetTextAndForceRefresh(dbLevel);
        }

        public void Spawn(Vector3 position)
        {
            transform.position = cameraProviderScriptableObject.VrCamera.transform.position;
            startValue_ = normalizedVolumeSlider.value;

            var spawnPos = transform.position;
            // Lifts the fader so that its handle, sitting at the current value, lines up with the
            // device's height.
            spawnPos.y = position.y + (normalizedVolumeSlider.transform.position.y - handle.transform.position.y);
            transform.position = spawnPos;

            startPosition_ = position;

            SetRotation(cameraProviderScriptableObject.VrCamera.transform, true);
            Show();
        }

        private void SetOverUnderLeveling(float levelValue)
        {
            // A level of 1.3 gives an over-level scale of 0.3 × 3420 = 1026, and -0.2 gives an
            // under-level scale of 684. Both bars stay at 0 inside 0..1, and each is capped at
            // 3420.
            float overLevel = Mathf.Clamp(levelValue - 1f, 0f, 1f);
            float underLevel = Mathf.Clamp(-levelValue, 0f, 1f);

            overLevelImage.transform.localScale = new Vector3(1, overLevel * FADER_PIXEL_HEIGHT, 1);
            underLevelImage.transform.localScale = new Vector3(1, underLevel * FADER_PIXEL_HEIGHT, 1);
        }

        private void MoveFaderInView()
        {
            // Skips the update while no VR camera is available.
            if (cameraProviderScriptableObject.VrCamera == null)
            {
                return;
            }
       
            SetRotation(cameraProviderScriptableObject.VrCamera.transform, false);
        }

        private void SetRotation(Transform camTransform, bool noTweening)
        {
            var oldRotation = transform.localRotation;
            var euler = Vector3.zero;
            euler.y = camTransform.rotation.eulerAngles.y;
            var newRotation = Quaternion.Euler(euler);
            // Only the yaw follows the camera. Without snapping, each call covers 5% of the
            // remaining angle.
            transform.localRotation = noTweening ? newRotation : Quaternion.Lerp(oldRotation, newRotation, 0.05f);
        }
    }
}
