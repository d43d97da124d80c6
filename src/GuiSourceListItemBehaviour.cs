/*
 * Presents one source as a row of the source list. Its properties map straight onto the row's
 * toggles, texts, images and gain fields, and the three toggle callbacks raise matching events for
 * listeners. Text setters go through SetTextAndForceRefresh, and the meter value passes through a
 * DiscreteMeter before it becomes the meter image's fill. Dispose removes the row by destroying
 * its GameObject.
 */
using System;
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class GuiSourceListItemBehaviour : MonoBehaviour, IGuiSourceListItemBehaviour
    {
        [Header("Toggles")]
        [SerializeField]
        private Toggle tglVisibility;

        [SerializeField]
        private Toggle tglSolo;

        [SerializeField]
        private Toggle tglMute;

        [Header("Parameter")]
        [SerializeField]
        private Text idText;
        
        [SerializeField]
        private Text nameText;

        [SerializeField]
        private Text levelText;

        [SerializeField]
        private Text automationModeText;

        [SerializeField]
        private Image faderLevelImage;

        [SerializeField]
        private Image meterImage;

        [SerializeField]
        private GameObject clippingLed;

        [Header("Plugin")]
        [SerializeField]
        private Text azimutText;

        [SerializeField]
        private Text elevationtText;

        [SerializeField]
        private Text distanceText;

        [SerializeField]
        private Text roomPresetText;

        [SerializeField]
        private GainInputField directGainInputField;

        [SerializeField]
        private GainInputField reflectionGainInputField;

        [SerializeField]
        private GainInputField reverbGainInputField;

        [SerializeField]
        private GameObject ralvaRaIndicator;

        [SerializeField]
        private GameObject grayMask;

        
        /// <summary>
        /// A meter quantizer built with the argument 25; MeterValue passes every incoming value
        /// through its Clamp.
        /// </summary>
        private readonly DiscreteMeter discreteMeter_ = new DiscreteMeter(25);


        /// <summary>
        /// Each event starts with an empty handler, so raising an event that has no subscribers
        /// does nothing.
        /// </summary>
        public event Action LevelTouched = () => { };
        public event Action LevelReset = () => { };
        public event Action SoloChanged = () => { };
        public event Action MuteChanged = () => { };
        public event Action LevelReleased = () => { };
        public event Action LevelChanged = () => { };
        public event Action ClippingReset = () => { };
        public event Action VisibilityChanged  = () => { };
        public event Action<AutomationMode> AutomationModeChanged = (AutomationMode automationMode) => { };

        public bool IsLeveling { get; set; }

        public bool ShowForeignSources { get; set; }

        /// <summary>
        /// Solo, Mute and IsVisible read and write the toggles directly. In Unity UI, setting isOn
        /// from code raises the toggle's onValueChanged when the value changes.
        /// </summary>
        public bool Solo
        {
            get { return tglSolo.isOn;  }
            set { tglSolo.isOn = value; }
        }

        public bool Mute
        {
            get { return tglMute.isOn;  }
            set { tglMute.isOn = value; }
        }

        public bool IsVisible
        {
            get { return tglVisibility.isOn;  }
            set { tglVisibility.isOn = value; }
        }

        /// <summary>
        /// Shows or hides the whole visibility toggle object rather than only disabling it.
        /// </summary>
        public bool VisibilityToggleEnabled
        {
            set { tglVisibility.gameObject.SetActive(value); }
        }

        public string AutomationMode
        {
            set { automationModeText.SetTextAndForceRefresh(value); }
        }

        public string Name
        {
            get { return nameText.text; }
            set { nameText.SetTextAndForceRefresh(value); }
        }

        public string DbLevel
        {
            get { return levelText.text; }
            set { levelText.SetTextAndForceRefresh(value); }
        }

        public bool IsSpatialized
        {
            set
            {
                // A spatialized row shows the indicator with no gray mask; any other row is grayed
                // out and has no indicator.
                grayMask.SetActive(!value);
                ralvaRaIndicator.SetActive(value);
            }
        }

        public float MeterValue
        {
            // The getter returns the fill actually shown, which is the clamped value and may
            // differ from the last value set.
            get { return meterImage.fillAmount;  }
            set { meterImage.fillAmount = discreteMeter_.Clamp(value); }
        }

        public bool IsClipping
        {
            // The clipping state is simply the LED object's active flag.
            get { return clippingLed.activeSelf;  }
            set { clippingLed.SetActive(value); }
        }

        public string Azimuth
        {
            set { azimutText.SetTextAndForceRefresh(value); }
        }

        public string Elevation
        {
            set { elevationtText.SetTextAndForceRefresh(value); }
        }

        public string Distance
        {
            set { distanceText.SetTextAndForceRefresh(value); }
        }

        public string RoomPresetText
        {
            set { roomPresetText.SetTextAndForceRefresh(value); }
        }

        public string Id
        {
            set { idText.SetTextAndForceRefresh(value); }
        }

        float ILevelBehaviour.Level
        {
            get {return 0.0f; }
            // Setting the level fills the fader image, and Unity clamps fillAmount to the range 0
            // to 1.
            set { faderLevelImage.fillAmount = value; }
        }

        public IGainTextBehaviour DirectGain
        {
            // The serialized gain fields are handed out as IGainTextBehaviour, so callers work
            // through that interface.
            get { return directGainInputField; }
        }

        public IGainTextBehaviour ReflectionGain
        {
            get { return reflectionGainInputField; }
        }

        public IGainTextBehaviour ReverbGain
        {
            get { return reverbGainInputField; }
        }

        public void UnityEventToggleVisibilty()
        {
            // No argument is passed; listeners can read the new state through IsVisible, just as
            // Solo and Mute expose their toggles.
            if (VisibilityChanged != null)
            {
                VisibilityChanged();
            }
        }

        public void UnityEventToggleSolo()
        {
            if (SoloChanged != null)
            {
                SoloChanged();
            }
        }

        public void UnityEventToggleMute()
        {
            if (MuteChanged != null)
            {
                MuteChanged();
            }
        }

        void OnEnable()
        {
            // The row's local scale is reset to one each time it is enabled.
            transform.localScale = Vector3.one;
        }

        public void Dispose()
        {
            // Unity destroys the object at the end of the current frame, not immediately.
            Destroy(gameObject);
        }
    }
}
