/*
 * Drives the in-scene visuals of a single track source and turns user gestures into events. The
 * rest of the program pushes state in through setters such as MeterValue, AutomationMode, Solo and
 * IsSpatialized, which only update indicators and raise no events. Gesture entry points such as
 * ToggleSolo, SelectSource and SendTouchLevel update local state where needed and then raise the
 * matching event. Solo and mute share one overlay panel, so both setters rebuild it from the two
 * flags. The VU thresholds are built in Awake, so MeterValue can only be set after Awake has run.
 */
using TorlaNor.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class MainSpaceSourceBehaviour : MonoBehaviour, IMainSpaceSourceBehaviour
    {
        [SerializeField]
        private GameObject automationLatch;
        [SerializeField]
        private GameObject automationTouch;
        [SerializeField]
        private GameObject automationTrim;
        [SerializeField]
        private GameObject automationWrite;
        [SerializeField]
        private GameObject automationRead;
        [SerializeField]
        private GameObject automationLatchPreview;
        [SerializeField]
        private GameObject automationSKIOff;
        [SerializeField]
        private GameObject automationSKIRead;
        [SerializeField]
        private GameObject automationSKIReadWrite;
        [SerializeField]
        private GameObject binauralSourceRepresentation;
        [SerializeField]
        private GameObject colliderId;
        [SerializeField]
        private Image leftSelectionIndicator;
        [SerializeField]
        private Sprite muteSprite;
        [SerializeField]
        private Image rightSelectionIndicator;
        [SerializeField]
        private Sprite soloAndMuteSprite;
        [SerializeField]
        private Image soloMutePanel;
        [SerializeField]
        private Sprite soloSprite;
        [SerializeField]
        private GameObject stereoSourceRepresentation;
        [SerializeField]
        private Text trackName;
        [SerializeField]
        private Text trackNumber;
        [SerializeField]
        private TransformController transformController;
        [SerializeField]
        private GameObject visualRoot;
        [SerializeField]
        private SpriteRenderer vuMeterClipRenderer;
        [SerializeField]
        private SpriteRenderer[] vuMeterSpriteRenderers;

        /// <summary>
        /// Divisor that turns each meter renderer's numeric name into the normalized threshold
        /// compared against MeterValue.
        /// </summary>
        private const float CLIPPING_THRESHOLD = 14.583f;

        /// <summary>
        /// Holds one threshold per entry of vuMeterSpriteRenderers, at the same index; it is filled
        /// in Awake.
        /// </summary>
        private float[] vuMeterLevels_;
        private float meterValue_;
        private bool isSpatialized_;
        private bool mute_;
        private bool solo_;

        /// <summary>
        /// Every event starts with an empty handler, so the class can raise each one without a null
        /// check even when nothing is subscribed.
        /// </summary>
        public event Action<AutomationMode> AutomationModeChanged = (automationMode) => { };

        public event Action<SphericalCoordinates> SphericalChanged = (polar) => { };

        public event Action<Vector3> CartesianChanged = (cartesian) => { };

        public event Action<IHand> SelectionChanged = (hand) => { };

        public event Action VisibilityChanged = () => { };

        public event Action ReleasePosition = () => { };

        public event Action TouchPosition = () => { };

        public event Action ClippingReset = () => { };

        public event Action SoloChanged = () => { };

        public event Action MuteChanged = () => { };

        public event Action LevelChanged = () => { };

        public event Action LevelReleased = () => { };

        public event Action LevelTouched = () => { };

        public event Action LevelReset = () => { };

        public float Level { get; set; }

        public string DbLevel { get; set; }

        public bool VisibilityToggleEnabled { get; set; }

        public bool IsLeveling { get; set; }

        public bool IsPositioning { get; set; }

        /// <summary>
        /// Setting Solo or Mute from outside only refreshes the overlay and raises no event;
        /// ToggleSolo, ToggleMute and CompareSetSolo raise the events.
        /// </summary>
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

        public AutomationMode AutomationMode
        {
            // Exactly one automation indicator is left active, the one matching the value; any
            // mode not in this list hides all of them.
            set
            {
                automationTrim.SetActive(value == AutomationMode.Trim);
                automationTouch.SetActive(value == AutomationMode.Touch);
                automationLatch.SetActive(value == AutomationMode.Latch);
                automationWrite.SetActive(value == AutomationMode.Write);
                automationRead.SetActive(value == AutomationMode.Read);
                automationLatchPreview.SetActive(value == AutomationMode.LatchPreview);
                automationSKIOff.SetActive(value == AutomationMode.SKI_Off);
                automationSKIRead.SetActive(value == AutomationMode.SKI_Read);
                automationSKIReadWrite.SetActive(value == AutomationMode.SKI_ReadWrite);
            }
        }

        public bool IsVisible
        {
            get
            {
                // Reports visualRoot's own active flag, so it can read true while a parent object
                // such as this GameObject is inactive.
                return visualRoot.activeSelf;
            }
            set
            {
                visualRoot.SetActive(value);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Renames the Unity GameObject itself as well as the visible label.
                name = value;
                trackName.text = value;
            }
        }

        public bool IsSpatialized
        {
            get
            {
                return isSpatialized_;
            }
            set
            {
                // The two representations are switched together, so at most one is active after
                // the setter runs.
                if (value)
                {
                    stereoSourceRepresentation.SetActive(false);
                    binauralSourceRepresentation.SetActive(true);
                }
                else
                {
                    binauralSourceRepresentation.SetActive(false);
                    stereoSourceRepresentation.SetActive(true);
                }

                isSpatialized_ = value;
            }
        }

        public string ColliderId
        {
            set
            {
                // Renames the GameObject held in colliderId rather than this one.
                colliderId.name = value;
            }
        }

        public string TrackId
        {
            set
            {
                trackNumber.text = value;
            }
        }

        public bool ShowForeignSources
        {
            set
            {
                // Toggles this whole GameObject, unlike IsVisible, which toggles only visualRoot.
                gameObject.SetActive(value);
            }
        }

        public float MeterValue
        {
            get
            {
                return meterValue_;
            }
            set
            {
                meterValue_ = value;
                // Lights each segment whose threshold is at or below the value; for example, a
                // renderer named 7 gets 7 / 14.583, about 0.48, so it shows once MeterValue
                // reaches 0.48.
                for (int i = 0; i < vuMeterSpriteRenderers.Length; i++)
                {
                    vuMeterSpriteRenderers[i].enabled = vuMeterLevels_[i] <= meterValue_;
                }
            }
        }

        public bool IsClipping
        {
            get
            {
                return vuMeterClipRenderer.enabled;
            }
            set
            {
                vuMeterClipRenderer.enabled = value;
            }
        }

        public SphericalCoordinates Spherical
        {
            set
            {
                // Hands placement to transformController, passing the parent transform rather than
                // this object's transform.
                transformController.SetPosition(transform.parent, value);
            }
        }

        public InteractionHand Selection
        {
            set
            {
                // Only switches an indicator on, and the two hands are independent; DeselectHand
                // is the only place they are turned off.
                switch (value)
                {
                    case InteractionHand.Left:
                        leftSelectionIndicator.enabled = true;
                        break;
                    case InteractionHand.Right:
                        rightSelectionIndicator.enabled = true;
                        break;
                    default:
                        break;
                }
            }
        }

        private void Awake()
        {
            // fill (dB-) level values of SpriteRenderers
            vuMeterLevels_ = new float[vuMeterSpriteRenderers.Length];

            // Each renderer's name must parse as a float under the current culture, or float.Parse
            // throws here and the thresholds stay incomplete.
            for (int i = 0; i < vuMeterSpriteRenderers.Length; i++)
                vuMeterLevels_[i] = float.Parse(vuMeterSpriteRenderers[i].name) / CLIPPING_THRESHOLD;
        }

        public void ResetClipping()
        {
            IsClipping = false;
            ClippingReset();
        }

        /// <summary>
        /// The Send methods only raise their event; any change to position or state is left to
        /// subscribers.
        /// </summary>
        public void SendPositionTouch()
        {
            TouchPosition();
        }

        public void SendPositionRelease()
        {
            ReleasePosition();
        }

        public void SendPosition(Vector3 cartesian)
        {
            CartesianChanged(cartesian);
        }

        public void SelectSource(IHand hand)
        {
            // Subscribers see the selection before the indicator turns on; hand must be non-null
            // because its InteractionHand is read afterwards.
            SelectionChanged(hand);
            Selection = hand.InteractionHand;

            // Selecting also clears the clip light and raises ClippingReset, as ResetClipping
            // does.
            IsClipping = false;
            ClippingReset();
        }

        public void DeselectHand(InteractionHand interactionHand)
        {
            switch (interactionHand)
            {
                case InteractionHand.Left:
                    leftSelectionIndicator.enabled = false;
                    break;
                case InteractionHand.Right:
                    rightSelectionIndicator.enabled = false;
                    break;
                default:
                    break;
            }
        }

        public void ToggleSolo()
        {
            // The setter refreshes the overlay before SoloChanged is raised, so handlers see the
            // updated panel.
            Solo = !Solo;
            SoloChanged();
        }

        public void ToggleMute()
        {
            Mute = !Mute;
            MuteChanged();
        }

        private void UpdateSoloMutePanel()
        {
            // The panel is shown when either flag is set; its sprite then follows the order solo
            // and mute, then solo alone, then mute alone.
            bool isOverlayVisible = solo_ || mute_;

            soloMutePanel.gameObject.SetActive(isOverlayVisible);
            // Both the panel's GameObject and its Image component are toggled, so the panel only
            // appears when both are on.
            soloMutePanel.enabled = isOverlayVisible;

            // early exit
            if (!isOverlayVisible)
                return;

            // solo and mute
            if (solo_ && mute_)
            {
                soloMutePanel.sprite = soloAndMuteSprite;
                return;
            }

            // solo
            if (solo_)
            {
                soloMutePanel.sprite = soloSprite;
                return;
            }

            // mute
            soloMutePanel.sprite = muteSprite;
        }

        /// <summary>
        /// Raises SoloChanged only when the value differs, so repeated calls with the same value
        /// are silent; the return value reports whether a change happened.
        /// </summary>
        public bool CompareSetSolo(bool solo)
        {
            if (Solo != solo)
            {
                Solo = solo;
                SoloChanged();
                return true;
            }

            return false;
        }

        public void SetLevel(float level)
        {
            Level = level;
            LevelChanged();
        }

        public void SendTouchLevel()
        {
            // LevelTouched runs before IsLeveling becomes true, so handlers still read false; on
            // release, handlers still read true.
            LevelTouched();
            IsLeveling = true;
        }

        public void SendReleaseLevel()
        {
            LevelReleased();
            IsLeveling = false;
        }

        public void SendAutomationMode(AutomationMode mode)
        {
            AutomationModeChanged(mode);
        }

        public void Dispose()
        {
            // Destroy removes the GameObject at the end of the current frame, not immediately.
            Destroy(gameObject);
        }
    }
}
