/*
 * Presents one audio source as a marker on an equirectangular canvas, with its name, id, level,
 * position texts, solo/mute icons and a binaural or stereo symbol set through the interface
 * properties. Hover state comes from OnPointerEnter and OnPointerExit and is polled in Update to
 * show the large information panel. FlipInformationPanel mirrors both information panels away from
 * the canvas edges when the source is moved through its EquirectangularInteractionBehaviour. The
 * handler added in Awake is removed in Dispose, which also destroys the GameObject.
 */
using TorlaNor.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class EquirectangularSourceBehaviour : MonoBehaviour, IEquirectangularSourceBehaviour
    {
        // visuals
        [SerializeField]
        private GameObject rootGameObject = null;
        [Header("Information panel:")]
        [SerializeField]
        private GameObject informationPanel = null;
        [SerializeField]
        private Text azimuthText = null;
        [SerializeField]
        private Text elevationText = null;
        [SerializeField]
        private Text distanceText = null;
        [SerializeField]
        private Text levelText = null;
        [SerializeField]
        private Text roompresetText = null;
        [SerializeField]
        private Text automationText = null;
        [Header("Mini information panel:")]
        [SerializeField]
        private GameObject miniInformationPanel = null;
        [SerializeField]
        private Text miniAzimuthText = null;
        [SerializeField]
        private Text miniElevationText = null;
        [SerializeField]
        private Text miniDistanceText = null;
        [Header("Visuals:")]
        [SerializeField]
        private Text trackName = null;
        [SerializeField]
        private Text trackNameBackground = null;
        [SerializeField]
        private Text trackId = null;
        [SerializeField]
        private GameObject visualRoot = null;
        [SerializeField]
        private GameObject binauralSourceObj = null;
        [SerializeField]
        private GameObject stereoSourceObj = null;
        [SerializeField]
        private GameObject soloMutePanel = null;
        [SerializeField]
        private GameObject solo = null;
        [SerializeField]
        private GameObject mute = null;
        [SerializeField]
        private GameObject soloMute = null;

        /// <summary>
        /// Set by the pointer enter and exit callbacks and read each frame by Update.
        /// </summary>
        private bool isOver_;
        /// <summary>
        /// Backing values for Solo and Mute. The icon state is recomputed from both whenever either
        /// changes.
        /// </summary>
        private bool solo_;
        private bool mute_;

        /// <summary>
        /// Limits on the source's local position, in the parent's local units. Beyond a limit, a
        /// panel offset pointing toward that side is mirrored.
        /// </summary>
        private const int INFO_PANEL_RIGHT_BORDER = 280;
        private const int INFO_PANEL_LEFT_BORDER = -280;
        private const int INFO_PANEL_TOP_BORDER = 160;
        private const int INFO_PANEL_BOTTOM_BORDER = -160;

        private const int POSITIVE = 1;
        private const int NEGATIVE = -1;

        /// <summary>
        /// The events start with an empty delegate, so raising one with no subscribers does not hit
        /// a null reference.
        /// </summary>
        public event Action SoloChanged = delegate {};
        public event Action MuteChanged = delegate { };
        public event Action VisibilityChanged = delegate { };
        public event Action<AutomationMode> AutomationModeChanged = delegate { };

        public bool VisibilityToggleEnabled { get; set; }

        public EquirectangularInteractionBehaviour InteractionBehaviour
        {          
            // Looks the component up on every access rather than caching it. The GameObject must
            // therefore carry an EquirectangularInteractionBehaviour whenever this is read,
            // including in Awake and Dispose.
            get => this.GetComponent<EquirectangularInteractionBehaviour>();
        }

        #region Implement IEquirectangularSourceBehaviour

        public string Azimuth
        {
            set
            {
                azimuthText.SetTextAndForceRefresh(value);
                miniAzimuthText.SetTextAndForceRefresh(value);
            }
        }

        public string Elevation
        {
            set
            {
                elevationText.SetTextAndForceRefresh(value);
                miniElevationText.SetTextAndForceRefresh(value);
            }
        } 

        public string Distance
        {
            set
            {
                distanceText.SetTextAndForceRefresh(value);
                miniDistanceText.SetTextAndForceRefresh(value);
            }
        }

        public string AutomationMode
        {
            set {
                automationText.SetTextAndForceRefresh(value);
            }
        }

        public string RoomPresetText { set { roompresetText.SetTextAndForceRefresh(value); } }

        public string DbLevel {
            get { return levelText.text; }
            set
            {
                levelText.SetTextAndForceRefresh(value);
            }
        }

        /// <summary>
        /// Exactly one of the two symbols is active: true shows the binaural one and false the
        /// stereo one.
        /// </summary>
        public bool IsSpatialized {
            set
            {
                binauralSourceObj.SetActive(value);
                stereoSourceObj.SetActive(!value);
            }
        }

        /// <summary>
        /// Only the visual root is toggled, and reading the property returns that object's own
        /// active flag.
        /// </summary>
        public bool IsVisible
        {
            set
            {
                visualRoot.SetActive(value);
            }
            get
            {
                return visualRoot.activeSelf;
            }
        }

        /// <summary>
        /// Unlike IsVisible, this toggles the whole root object rather than just the visuals.
        /// </summary>
        public bool ShowForeignSources
        {
            set
            {
                rootGameObject.SetActive(value);
            }
        }

        /// <summary>
        /// The name is written to both the text and its background copy, and the getter reads the
        /// front text only.
        /// </summary>
        public string Name
        {
            set
            {
                trackName.SetTextAndForceRefresh(value);
                trackNameBackground.SetTextAndForceRefresh(value);
            }
            get
            {
                return trackName.text;
            }
        }

        public string Id
        {
            set
            {
                trackId.text = value;
            }
        }

        public bool Solo
        {
            get
            {
                return solo_;
            }
            set
            {
                solo_ = value;
                UpdateSoloMutePanel();
            }
        }
        public bool Mute
        {
            get
            {
                return mute_;
            }
            set
            {
                mute_ = value;
                UpdateSoloMutePanel();
            }
        }

        #endregion // Implement IEquirectangularSourceBehaviour

        void Awake()
        {
            InteractionBehaviour.SphericalChangedFromInteraction += UpdateInformationPanelPosition;
        }

        void Update()
        {
            if (isOver_)
            {
                OnPointerOver();
            }
        }

        public void OnPointerEnter()
        {
            isOver_ = true;
        }

        public void OnPointerExit()
        {
            isOver_ = false;
            informationPanel.SetActive(false);
        }

        private void OnPointerOver()
        {          
            // The large panel is shown only while the left mouse button is up, so it disappears
            // during a click or drag. After repositioning it is hidden again if the mini panel is
            // active.
            informationPanel.SetActive(!UnityEngine.Input.GetMouseButton(0));

            informationPanel.transform.localPosition = FlipInformationPanel(informationPanel.transform.localPosition);

            if (miniInformationPanel.activeSelf)
            {
                informationPanel.SetActive(false);
            }
        }

        private void UpdateSoloMutePanel()
        {
            // With solo only, the solo icon shows; with mute only, the mute icon; with both, the
            // combined icon. With neither, the whole panel is hidden and the three icons keep
            // their previous state.
            bool shouldBeVisible = solo_ || mute_;

            soloMutePanel.SetActive(shouldBeVisible);

            if(!shouldBeVisible)
            {
                return;
            }

            soloMute.SetActive(solo_ && mute_);
            solo.SetActive(solo_ && !mute_);
            mute.SetActive(!solo_ && mute_);
        }

        private void UpdateInformationPanelPosition()
        {
            // Runs on each SphericalChangedFromInteraction, so both panels are checked against the
            // borders again after the source moves.
            informationPanel.transform.localPosition = FlipInformationPanel(informationPanel.transform.localPosition);
            miniInformationPanel.transform.localPosition = FlipInformationPanel(miniInformationPanel.transform.localPosition);
        }

        public void ShowMiniInformationPanel()
        {
            miniInformationPanel.SetActive(true);
            miniInformationPanel.transform.localPosition = FlipInformationPanel(miniInformationPanel.transform.localPosition);
        }

        public void HideMiniInformationPanel()
        {
            miniInformationPanel.SetActive(false);
        }

        /// <summary>
        /// Example: with the source at local x = 300, past the right border of 280, a panel offset
        /// x of 50 becomes -50, and a repeat call keeps -50 because its sign is no longer positive.
        /// Each axis is tested separately, so a source in a corner can have both x and y mirrored.
        /// An offset already pointing inward is returned unchanged, even after the source moves
        /// back inside the borders.
        /// </summary>
        private Vector3 FlipInformationPanel(Vector3 panelPosition)
        {
            // change information panel sign
            if (this.transform.localPosition.x > INFO_PANEL_RIGHT_BORDER && Math.Sign(panelPosition.x) == POSITIVE)
            {
                panelPosition.x *= NEGATIVE;
            }
            if (this.transform.localPosition.x < INFO_PANEL_LEFT_BORDER && Math.Sign(panelPosition.x) == NEGATIVE)
            {
                panelPosition.x *= NEGATIVE;
            }
            if (this.transform.localPosition.y > INFO_PANEL_TOP_BORDER && Math.Sign(panelPosition.y) == POSITIVE)
            {
                panelPosition.y *= NEGATIVE;
            }
            if (this.transform.localPosition.y < INFO_PANEL_BOTTOM_BORDER && Math.Sign(panelPosition.y) == NEGATIVE)
            {
                panelPosition.y *= NEGATIVE;
            }

            return panelPosition;
        }

        public void Dispose()
        {
            // Destroy takes effect at the end of the frame, so the component is still reachable
            // for the unsubscription on the next line.
            Destroy(gameObject);
            InteractionBehaviour.SphericalChangedFromInteraction -= UpdateInformationPanelPosition;
        }
    }
}
