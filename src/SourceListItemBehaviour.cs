/*
 * Presents one source as a row of the source list. Button UnityEvents become C# events, and the
 * ISourceListItemBehaviour properties write text, meter, clipping, spatialization, room preset and
 * selection state into the row's UI objects. Init must be called once after instantiation so that
 * the four buttons and the room preset list receive the input devices. Solo and mute clicks only
 * raise events, while a visibility click also flips its toggle before notifying listeners.
 * Selection is tracked per hand, so both hands' indicators can be shown at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TorlaNor.Core;

namespace TorlaNor
{
    public class SourceListItemBehaviour : MonoBehaviour,
        ISourceListItemBehaviour
    {
        #region Buttons

        [Header("Buttons")]
        [SerializeField] private ButtonBehaviour visibilityToggle;
        [SerializeField] private ButtonBehaviour soloToggle;
        [SerializeField] private ButtonBehaviour muteToggle;
        [SerializeField] private ButtonBehaviour selectionButton;

        // ReSharper disable once MemberCanBePrivate.Global
        public bool IsLeveling { get; set; }

        // ReSharper disable once MemberCanBePrivate.Global
        public bool ShowForeignSources { get; set; }

        /// <summary>
        /// Buttons Implementation
        /// </summary>
        public bool Solo
        {
            get => !soloToggle.Controller.IsToggled();
            set => soloToggle.Controller.SetToggleState(value);
        }

        public bool Mute
        {
            get => !muteToggle.Controller.IsToggled();
            set => muteToggle.Controller.SetToggleState(value);
        }

        public bool IsVisible
        {
            get => visibilityToggle.Controller.IsToggled();
            set => visibilityToggle.Controller.SetToggleState(value);
        }

        /// <summary>
        /// Write-only: hides or shows the whole visibility button object instead of changing its
        /// toggle state.
        /// </summary>
        public bool VisibilityToggleEnabled
        {
            set => visibilityToggle.gameObject.SetActive(value);
        }

        #endregion

        public event Action SoloChanged = () => { };
        public event Action MuteChanged = () => { };
        public event Action VisibilityChanged = () => { };
        public event Action<IHand> SelectionChanged = (hand) => { };
        public event Action ClippingReset = () => { };
        public event Action LevelChanged = () => { };

        #region Button objects

        /// <summary>
        /// One selection indicator per hand, each switched on and off independently of the other.
        /// </summary>
        [Header("Button objects")]
        [SerializeField] private GameObject leftSelectionViewObjects;
        [SerializeField] private GameObject rightSelectionViewObjects;

        #endregion

        #region Parameter

        [Header("Parameter")]
        [SerializeField] private Text idText;
        [SerializeField] private Text nameText;
        [SerializeField] private Text levelText;
        [SerializeField] private Image faderLevelImage;
        [SerializeField] private Image meterImage;
        [SerializeField] private GameObject clippingLed;

        #endregion
      

        #region Plugin

        [Header("Plugin")]
        [SerializeField] private Text azimutText;
        [SerializeField] private Text elevationtText;
        [SerializeField] private Text distanceText;
    
        /// <summary>
        /// Shown only while the source is spatialized, the opposite of grayMask.
        /// </summary>
        [SerializeField] private GameObject ralvaRaIndicator;
        [SerializeField] private GameObject grayMask;

        #endregion

        
        #region Room Preset

        [Header("Room Preset")]
        [SerializeField] private Text roomPresetText;
        [SerializeField] private RoomPresetListBehaviour roomPresetList;
        [SerializeField] private GameObject activeRoompresetListIndicator;

        public event Action RoomPresetButtonClicked = () => { };

        #endregion
        
        #region Automation

        [Header("Automation")]
        [SerializeField] private Text automationModeText;

        public event Action<AutomationMode> AutomationModeChanged = (automationMode) => { };

        #endregion
        
        #region Meter
        
        /// <summary>
        /// Each MeterValue write is clamped through this meter before it reaches the image fill.
        /// </summary>
        private readonly IDiscreteMeter discreteMeter_ = new DiscreteMeter(25);

        #endregion
        
        public event Action LevelTouched = () => { };
        public event Action LevelReleased = () => { };
        public event Action LevelReset = () => { };

        public event Action Disabled = () => { };

        private void OnEnable()
        {
            // If parent (the source list) was changed, reset scale to 1,1,1 due to correct scaling
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Lets owners react when the row is deactivated, which also happens when an active row is
        /// destroyed.
        /// </summary>
        private void OnDisable()
        {
            Disabled.Invoke();
        }
        
        public void Init(IInputDevices inputDevices)
        {
            // Inits controller reference at the buttons. The controllers internal state updates automatically.
            soloToggle.Init(inputDevices);
            muteToggle.Init(inputDevices);
            visibilityToggle.Init(inputDevices);
            selectionButton.Init(inputDevices);
        
            // The embedded room preset list needs the same input devices as the buttons.
            roomPresetList.Init(inputDevices);
        }
        
        /// <summary>
        /// Button Implementations
        /// </summary>
        public void UnityEventToggleVisibilty()
        {
            // The toggle is flipped before listeners run, so VisibilityChanged handlers already
            // see the new state through IsVisible.
            visibilityToggle.Controller.SetToggleState(!visibilityToggle.Controller.IsToggled());
            VisibilityChanged.Invoke();
        }

        public void UnityEventToggleSolo()
        {
            // Unlike visibility, no toggle state is changed here; only the event is raised.
            SoloChanged.Invoke();
        }

        public void UnityEventToggleMute()
        {
            MuteChanged.Invoke();
        }

        public void UnityEventRoompresetList()
        {
            RoomPresetButtonClicked.Invoke();
        }

        public void UnityEventSelectSource()
        {
            // The hand is read from the selection button's controller, passed to listeners, and
            // then used to show that hand's indicator.
            var hand = selectionButton.Controller.Hand;

            SelectionChanged.Invoke(hand);
            
            // Listeners run first, so if a handler calls DeselectHand for this same hand, the
            // indicator is shown again right after.
            Selection = hand.InteractionHand;
        }
        
        /// <summary>
        /// SourceListItemBehaviour.ISourceListItemBehaviour
        /// </summary>
        public string Azimuth
        {
            set => azimutText.SetTextAndForceRefresh(value);
        }
    
        public string Elevation
        {
            set => elevationtText.SetTextAndForceRefresh(value); 
        }
    
        public string Distance
        {
            set => distanceText.SetTextAndForceRefresh(value);
        }

        public string AutomationMode
        {
            set => automationModeText.SetTextAndForceRefresh(value);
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
                // Sources that are not spatialized are greyed out, and spatialized ones show the
                // indicator instead.
                grayMask.SetActive(!value);
                ralvaRaIndicator.SetActive(value);
            }
        }

        public InteractionHand Selection
        {
            set
            {
                // Only activates an indicator; hands other than Left and Right are ignored, and
                // clearing is done through DeselectHand.
                switch (value)
                {
                    case InteractionHand.Left:
                        leftSelectionViewObjects.SetActive(true);
                        break;
                    case InteractionHand.Right:
                        rightSelectionViewObjects.SetActive(true);
                        break;
                }
            }
        }

        public void DeselectHand(InteractionHand interactionHand)
        {
            // Counterpart of Selection: hides only the given hand's indicator and leaves the other
            // one as it is.
            switch (interactionHand)
            {
                case InteractionHand.Left:
                    leftSelectionViewObjects.SetActive(false);
                    break;
                case InteractionHand.Right:
                    rightSelectionViewObjects.SetActive(false);
                    break;
            }
        }

        public float MeterValue
        {
            get { return meterImage.fillAmount; }
            // The value is clamped by discreteMeter_ before becoming the fill, so reading it back
            // returns the clamped value.
            set { meterImage.fillAmount = discreteMeter_.Clamp(value); }
        }

        public bool IsClipping
        {
            get => clippingLed.activeSelf;
            set => clippingLed.SetActive(value);
        }
        
        public string RoomPresetText
        {
            set { roomPresetText.SetTextAndForceRefresh(value); }
        }
        
        public string Id
        {
            set { idText.SetTextAndForceRefresh(value); }
        }

        public bool RoomPresetListActive
        {
            set { activeRoompresetListIndicator.SetActive(value); }
        }

        public IRoomPresetListBehaviour RoomPresetList => roomPresetList;

        /// <summary>
        /// Implemented explicitly, so it can only be reached through ILevelBehaviour; writes drive
        /// the fader level image fill, and reads return 0f.
        /// </summary>
        float ILevelBehaviour.Level
        {
            get => 0f;
            set => faderLevelImage.fillAmount = value;
        }

        /// <summary>
        /// Removes the whole row GameObject; if the row is active, this also runs OnDisable and
        /// raises Disabled.
        /// </summary>
        public void Dispose()
        {
            Destroy(gameObject);
        }
    }
}
