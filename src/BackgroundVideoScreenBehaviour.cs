/*
 * Holds fixed layouts that place the video screen to match the cinema, studio or default
 * background. Each layout covers two targets: a VR screen with its inner display, and an
 * equirectangular display with its backdrop. Each VR method writes the same six properties from
 * one preset: screen local position, size, rotation and scale, plus display position and size.
 * Switching between VR presets therefore leaves nothing from the previous one. The VR and Equi
 * methods do not call each other, so callers apply them in pairs.
 */
using UnityEngine;
using TorlaNor;
using UnityEngine.UI;


namespace TorlaNor
{
    public class BackgroundVideoScreenBehaviour : MonoBehaviour
    {
        [Header("VR video screen:")]
        [SerializeField] private Transform videoScreenVr;
        [SerializeField] private GameObject displayVrBackground;
        [SerializeField] private Transform displayVr;

        [Header("Equi video screen:")]
        [SerializeField] private GameObject displayEquiBackground;
        [SerializeField] private Transform displayEqui;

        /// <summary>
        /// Cinema VR preset: a 1×1 screen scaled to 33.4, placed 30 units ahead and 3.25 up with no
        /// rotation, holding a 1.1263 by 0.502 display.
        /// </summary>
        private readonly Vector3 cinemaScreenVrPos_ = new Vector3(-1.51f, 3.25f, 30f);
        private readonly Vector2 cinemaScreenVrSize_ = Vector2.one;
        private readonly Vector3 cinemaScreenVrEuler_ = Vector3.zero;
        private readonly Vector3 cinemaScreenVrScale_ = new Vector3(33.4f, 33.4f, 1f);
        private readonly Vector3 cinemaDisplayVrPos_ = new Vector3(-0.00023f, 0, 0);
        private readonly Vector2 cinemaDisplayVrSize_ = new Vector2(1.1263f, 0.502f);
        /// <summary>
        /// In the equi cinema preset the display and its backdrop share this position, so the
        /// backdrop stays behind the display.
        /// </summary>
        private readonly Vector3 cinemaDisplayEquiPos_ = new Vector3(-4.449f, 13.94f, 0);
        private readonly Vector2 cinemaDisplayEquiSize_ = new Vector2(697.1f, 304.71f);
        private readonly Vector2 cinemaDisplayEquiBgSize_ = new Vector2(142.21f, 62.16f);

        /// <summary>
        /// Studio VR preset: the screen sits higher at 8.25, is tilted -19 degrees about x and
        /// scaled to 14.5, on a 0.875 by 1.1 rect.
        /// </summary>
        private readonly Vector3 studioScreenVrPos_ = new Vector3(0.1f, 8.25f, 30f);
        private readonly Vector2 studioScreenVrSize_ = new Vector2(0.875f, 1.1f);
        private readonly Vector3 studioScreenVrEuler_ = new Vector3(-19f, 0f, 0f);
        private readonly Vector3 studioScreenVrScale_ = new Vector3(14.5f, 14.5f, 1f);
        private readonly Vector3 studioDisplayVrPos_ = new Vector3(-0.0005f, 0, 0);
        private readonly Vector2 studioDisplayVrSize_ = new Vector2(1f, 0.602f);
        /// <summary>
        /// Shared by the studio equi display and its backdrop, as in the cinema preset.
        /// </summary>
        private readonly Vector3 studioDisplayEquiPos_ = new Vector3(-0.22f, 34.7f, 0);
        private readonly Vector2 studioDisplayEquiSize_ = new Vector2(310.3f, 170.1f);
        private readonly Vector2 studioDisplayEquiBgSize_ = new Vector2(63.3f, 34.7f);

        /// <summary>
        /// Default VR preset: the screen is straight ahead at 30 units, unrotated, scaled to 20.5,
        /// with the display at the screen's origin.
        /// </summary>
        private readonly Vector3 defaultScreenVrPos_ = new Vector3(0f, 0f, 30f);
        private readonly Vector2 defaultScreenVrSize_ = Vector2.one;
        private readonly Vector3 defaultScreenVrEuler_ = Vector3.zero;
        private readonly Vector3 defaultScreenVrScale_ = new Vector3(20.5f, 20.5f, 1f);
        private readonly Vector3 defaultDisplayVrPos_ = Vector3.zero;
        private readonly Vector2 defaultDisplayVrSize_ = Vector2.one;
        private readonly Vector3 defaultDisplayEquiPos_ = Vector3.zero;
        /// <summary>
        /// The default preset has no backdrop size or position because the backdrop is hidden in
        /// that layout.
        /// </summary>
        private readonly Vector2 defaultDisplayEquiSize_ = new Vector2(800f, 400f);

        public void SetCinemaVideoScreenVr()
        {
            // The VR backdrop is shown for cinema and studio and hidden only by the default
            // preset.
            displayVrBackground.SetActive(true);

            Transform screenTransform = videoScreenVr.transform;

            screenTransform.localPosition  = cinemaScreenVrPos_;
            // Size is set through sizeDelta, which needs a RectTransform on the screen object.
            screenTransform.GetComponent<RectTransform>().sizeDelta  = cinemaScreenVrSize_;
            screenTransform.localEulerAngles = cinemaScreenVrEuler_;
            screenTransform.localScale       = cinemaScreenVrScale_;
            displayVr.transform.localPosition = cinemaDisplayVrPos_;
            displayVr.GetComponent<RectTransform>().sizeDelta = cinemaDisplayVrSize_;
        }

        public void SetStudioVideoScreenVr()
        {
            displayVrBackground.SetActive(true);
            
            Transform screenTransform = videoScreenVr.transform;

            screenTransform.localPosition  = studioScreenVrPos_;
            screenTransform.GetComponent<RectTransform>().sizeDelta  = studioScreenVrSize_;
            screenTransform.localEulerAngles = studioScreenVrEuler_;
            screenTransform.localScale       = studioScreenVrScale_;
            displayVr.transform.localPosition = studioDisplayVrPos_;
            displayVr.GetComponent<RectTransform>().sizeDelta = studioDisplayVrSize_;
        }

        public void SetDefaultVideoScreenVr()
        {
            displayVrBackground.SetActive(false);
            
            Transform screenTransform = videoScreenVr.transform;

            screenTransform.localPosition  = defaultScreenVrPos_;
            screenTransform.GetComponent<RectTransform>().sizeDelta  = defaultScreenVrSize_;
            screenTransform.localEulerAngles = defaultScreenVrEuler_;
            screenTransform.localScale       = defaultScreenVrScale_;
            displayVr.transform.localPosition = defaultDisplayVrPos_;
            displayVr.GetComponent<RectTransform>().sizeDelta = defaultDisplayVrSize_;
        }

        public void SetCinemaVideoScreenEqui()
        {
            displayEquiBackground.SetActive(true);
            // The backdrop gets its size and position from the same preset as the display, so the
            // two line up.
            displayEquiBackground.GetComponent<RectTransform>().sizeDelta = cinemaDisplayEquiBgSize_;
            displayEquiBackground.transform.localPosition = cinemaDisplayEquiPos_;
            displayEqui.transform.localPosition           = cinemaDisplayEquiPos_;
            displayEqui.GetComponent<RectTransform>().sizeDelta = cinemaDisplayEquiSize_;
        }

        public void SetStudioVideoScreenEqui()
        {
            displayEquiBackground.SetActive(true);
            displayEquiBackground.GetComponent<RectTransform>().sizeDelta = studioDisplayEquiBgSize_;
            displayEquiBackground.transform.localPosition = studioDisplayEquiPos_;
            displayEqui.transform.localPosition           = studioDisplayEquiPos_;
            displayEqui.GetComponent<RectTransform>().sizeDelta = studioDisplayEquiSize_; 
        }

        /// <summary>
        /// Only hides the backdrop; its last size and position stay and are overwritten by the next
        /// cinema or studio call.
        /// </summary>
        public void SetDefaultVideoScreenEqui()
        {
            displayEquiBackground.SetActive(false);
            displayEqui.transform.localPosition = defaultDisplayEquiPos_;
            displayEqui.GetComponent<RectTransform>().sizeDelta = defaultDisplayEquiSize_;
        }
    }
}
