/*
 * Drives one meter-bridge channel strip. Init connects the fader, solo and mute buttons to the
 * input devices, builds the MeterbridgeItemFader that handles fader touch and per-frame work, and
 * shows the channel number. Unity then forwards Update and OnTriggerStay to that fader object, so
 * Init must run before the object's first active frame or both calls reach a null field. Solo and
 * mute button UnityEvents become the SoloChanged and MuteChanged C# events. The interface
 * properties write names, levels, meter fill and clipping state straight into the UI elements.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MeterBridgeItemBehaviour : MonoBehaviour, IMeterBridgeItemBehaviour
    {
        #region Shader Overlay Informations

        [Header("Info")]
        [SerializeField] private GameObject grayMask;
        [SerializeField] private MeterBridgeFaderBehaviour faderBehaviour;
        [SerializeField] private GameObject clippingImage;
        [SerializeField] private Image meterImage;
        [SerializeField] private Text levelText;
        [SerializeField] private Text nameText;
        [SerializeField] private Text idText;
        
        #endregion

        #region Buttons

        [Header("Buttons")]
        [SerializeField] private ButtonBehaviour faderButton;
        [SerializeField] private ButtonBehaviour soloButton;
        [SerializeField] private ButtonBehaviour muteButton;

        #endregion


        #region Class variables
        
        private IMeterbridgeItemFader meterbridgeItemFader_;
        private IDiscreteMeter discreteMeter_;
        #endregion

        #region Events

        /// <summary>
        /// Each event starts with an empty handler, so Invoke can be called without a null check
        /// even when nothing has subscribed.
        /// </summary>
        public event Action SoloChanged = () => { };
        public event Action MuteChanged = () => { };
        public event Action ClippingReset = () => { };

        #endregion

        public void Init(int id, IInputDevices inputDevices)
        {
            // Inits controller reference at the buttons. The controllers internal state updates automatically.
            faderButton.Init(inputDevices);
            soloButton.Init(inputDevices);
            muteButton.Init(inputDevices);

            meterbridgeItemFader_ = new MeterbridgeItemFader(
                faderBehaviour : faderBehaviour,
                inputDevices   : inputDevices,
                fader          : faderButton.Controller);
            // A reset coming from the fader first hides the clipping indicator, then passes the
            // reset on to this item's own listeners.
            meterbridgeItemFader_.ClippingReset += () =>
            {
                clippingImage.SetActive(false);
                ClippingReset.Invoke();
            };
            
            // The display is one-based: id 0 shows as "1" and id 7 as "8", and F0 drops any
            // decimals.
            idText.text = $"{id+1:F0}";

            discreteMeter_ = new DiscreteMeter(25);
        }

        /// <summary>
        /// Unity Monobehaviour Events
        /// </summary>
        #region Unity MonoBehaviour Events

        private void OnEnable()
        {
            // If parent (the Meterbridge) was changed, reset scale to 1,1,1 due to correct scaling
            transform.localScale = Vector3.one;
        }

        private void Update()
        {
            // Depends on Init, because the fader object is only created there.
            meterbridgeItemFader_.Update();
        }

        private void OnTriggerStay(Collider other)
        {
            meterbridgeItemFader_.OnTriggerStay(other);
        }

        #endregion


        #region UnityEvents
        
        public void UnityEventToggleMute()
        {
            MuteChanged.Invoke();
        }

        public void UnityEventToggleSolo()
        {
            SoloChanged.Invoke();
        }
        
        public void UnityEventFaderInteraction()
        {
            // The fader button's UnityEvent reaches the fader logic here, not through an event of
            // this class.
            meterbridgeItemFader_.FaderInteraction();
        }
        
        #endregion


        #region IMeterbridgeItemBehaviour Implementation

        public IFaderBehaviour LevelBehaviour => faderBehaviour;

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

        public bool Solo
        {
            get { return !soloButton.Controller.IsToggled(); }
            set { soloButton.Controller.SetToggleState(value); }
        }

        public bool Mute
        {
            get { return !muteButton.Controller.IsToggled(); }
            set { muteButton.Controller.SetToggleState(value); }
        }

        public bool IsSpatialized
        {
            // Write-only: a channel that is not spatialized is greyed out by showing the mask.
            set { grayMask.SetActive(!value); }
        }

        public float MeterValue
        {
            get { return meterImage.fillAmount; }
            // Values pass through the DiscreteMeter's Clamp before becoming the image fill, so the
            // getter returns the clamped value and not the one last written.
            set { meterImage.fillAmount = discreteMeter_.Clamp(value); }
        }

        public bool IsClipping
        {
            get { return clippingImage.activeSelf; }
            set { clippingImage.SetActive(value); }
        }

        #endregion
        
        
        #region IDisposable implementation

        /// <summary>
        /// Disposing removes the whole item GameObject, not only this component.
        /// </summary>
        public void Dispose()
        {
            Destroy(gameObject);
        }
        #endregion
    }
}
