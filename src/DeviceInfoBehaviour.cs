/*
 * Shows a track's details on a panel attached to the device. Two independent groups of objects are
 * switched: the four tool panels, where each SetXToolPanel leaves exactly one active, and the
 * solo/mute indicator, where at most one of three icons is active. Text values are written through
 * write-only properties or the Set...Info methods, which format numbers to one decimal.
 */
using TorlaNor.Core;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    public class DeviceInfoBehaviour : MonoBehaviour, IDeviceInfoBehaviour
    {
        #region Variables
        [Header("Panels:")]
        [SerializeField]
        private GameObject positionPanel = null;
        [SerializeField]
        private GameObject levelPanel = null;
        [SerializeField]
        private GameObject soloMutePanel = null;
        [SerializeField]
        private GameObject automationPanel = null;
        [SerializeField]
        private Text trackIdText = null;
        [SerializeField]
        private Text trackNameText = null;

        [Header("Position panel:")]
        [SerializeField]
        private Text phiText = null;
        [SerializeField]
        private Text thetaText = null;
        [SerializeField]
        private Text distanceText = null;

        [Header("Level panel:")]
        [SerializeField]
        private Text levelText = null;

        [Header("Automation panel:")]
        [SerializeField]
        private Text automationText = null;

        [Header("Solo/Mute panel:")]
        [SerializeField]
        private GameObject solo = null;
        [SerializeField]
        private GameObject mute = null;
        [SerializeField]
        private GameObject soloMute = null;

        #endregion Variables

        #region Methods

        /// <summary>
        /// Each of the four solo/mute setters writes all three icons, so the result never depends
        /// on which setter ran before. SetNone hides them all.
        /// </summary>
        public void SetSolo()
        {
            solo.SetActive(true);
            mute.SetActive(false);
            soloMute.SetActive(false);
        }
        public void SetMute()
        {
            solo.SetActive(false);
            mute.SetActive(true);
            soloMute.SetActive(false);
        }
        public void SetSoloMute()
        {
            solo.SetActive(false);
            mute.SetActive(false);
            soloMute.SetActive(true);
        }
        public void SetNone()
        {
            solo.SetActive(false);
            mute.SetActive(false);
            soloMute.SetActive(false);
        }

        /// <summary>
        /// Each tool-panel setter writes all four panels, so switching tools needs no prior reset.
        /// </summary>
        public void SetPositionToolPanel()
        {
            positionPanel.SetActive(true);
            levelPanel.SetActive(false);
            automationPanel.SetActive(false);
            soloMutePanel.SetActive(false);
        }
        public void SetLevelToolPanel()
        {
            positionPanel.SetActive(false);
            levelPanel.SetActive(true);
            automationPanel.SetActive(false);
            soloMutePanel.SetActive(false);
        }
        public void SetSoloMuteToolPanel()
        {
            positionPanel.SetActive(false);
            levelPanel.SetActive(false);
            automationPanel.SetActive(false);
            soloMutePanel.SetActive(true);
        }
        public void SetAutomationToolPanel()
        {
            positionPanel.SetActive(false);
            levelPanel.SetActive(false);
            automationPanel.SetActive(true);
            soloMutePanel.SetActive(false);
        }

        /// <summary>
        /// Track ids are shown one-based, so trackId 0 appears as "1". The name goes through the
        /// Truncate extension with a limit of 4 before display.
        /// </summary>
        public void SetSourceNameId(int trackId, string trackName)
        {
            Id = (trackId + 1).ToString();
            Name = trackName.Truncate(4);
        }

        public void SetPositionInfo(SphericalCoordinates sphericalCoordinates)
        {
            // "F1" keeps one decimal, so an azimuth of 45.06 is shown as "45.1°". Distance gets an
            // "m" suffix instead of a degree sign.
            phiText.text = sphericalCoordinates.Azimuth.ToString("F1") + "°";
            thetaText.text = sphericalCoordinates.Elevation.ToString("F1") + "°";
            distanceText.text = sphericalCoordinates.Distance.ToString("F1") + "m"; 
        }

        /// <summary>
        /// Replaces all three position texts with "---" in place of numbers.
        /// </summary>
        public void SetPositionMask()
        {
            phiText.text = "---";
            thetaText.text = "---";
            distanceText.text = "---";
        }

        /// <summary>
        /// These properties are write-only. Id and Name assign the text directly, while the rest go
        /// through SetTextAndForceRefresh.
        /// </summary>
        public string Id { set => trackIdText.text = value; }

        public string Name { set => trackNameText.text = value; }

        public string Level { set => levelText.SetTextAndForceRefresh(value); }

        public string Azimuth { set => phiText.SetTextAndForceRefresh(value); }

        public string Elevation { set => thetaText.SetTextAndForceRefresh(value); }

        public string Distance { set => distanceText.SetTextAndForceRefresh(value); }
        #endregion Methods

        #region IDeviceInfoBehaviour Implementation

        /// <summary>
        /// Only the number is written, with one decimal and no unit, so -12.34 dB becomes "-12.3".
        /// </summary>
        public void SetLevelInfo(float channelLevelDb)
        {
            Level = channelLevelDb.ToString("F1");
        }

        public void SetAutomationInfo(AutomationMode automationMode)
        {
            automationText.text = AutomationModeTextPresenter.ToString(automationMode);
        }

        /// <summary>
        /// Takes ready-made text and bypasses the AutomationModeTextPresenter used by the overload
        /// above.
        /// </summary>
        public void SetAutomationInfo(string automationModeText)
        {
            automationText.text = automationModeText;
        }
        #endregion IDeviceInfoBehaviour Implementation
    }
}
