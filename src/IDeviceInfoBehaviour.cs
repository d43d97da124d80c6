using TorlaNor.Core;

namespace TorlaNor
{
    /// <summary>
    /// The info panel on a controller: the selected track, its position, level, automation mode
    /// and solo/mute state, and the panel of the current tool.
    /// </summary>
    public interface IDeviceInfoBehaviour
    {
        /// <summary>
        /// Write-only texts shown on the panel as given.
        /// </summary>
        string Id { set; }
        string Name { set; }
        string Level { set; }
        string Azimuth { set; }
        string Elevation { set; }
        string Distance { set; }

        void SetAutomationInfo(AutomationMode automationMode);

        /// <summary>
        /// Exactly one of the solo, mute and solo/mute indicators is shown, or none.
        /// </summary>
        void SetSolo();
        void SetMute();
        void SetSoloMute();
        void SetNone();

        void SetPositionToolPanel();
        void SetLevelToolPanel();
        void SetSoloMuteToolPanel();
        void SetAutomationToolPanel();
    }
}
