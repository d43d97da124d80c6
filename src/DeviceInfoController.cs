/*
 * Shows details of the channel selected by one hand on a device info display. Each
 * SelectionChanged moves the change handlers from the old channel to the new one and then
 * refreshes every field, so later name, solo, mute, level, automation and spatializer-position
 * changes update the display as they happen. With no selection each field falls back to empty
 * text, none, off or "---". Nothing is written to the display before the first SelectionChanged.
 */
using System;
using TorlaNor;
using TorlaNor.Core;

namespace TorlaNor
{
    public class DeviceInfoController
    {
        /// <summary>
        /// Reused formatter for the spherical position, given the same format strings that
        /// EquirectangularSource passes for its position text.
        /// </summary>
        private readonly GcFreeSphericalPositionString positionString_ = 
            new GcFreeSphericalPositionString("{0:0}°", "{0:0.0}");

        private readonly GcFreeString gain_ = 
            new GcFreeString(9);

        private IVirtualChannel channel_;
        private IDisposable nameChangeNotifier_;
        private readonly IDeviceInfoBehaviour deviceInfoBehaviour_;
        private readonly IHand hand_;

        public DeviceInfoController(IHand hand, IDeviceInfoBehaviour deviceInfoBehaviour)
        {
            hand_ = hand;
            hand_.SelectionChanged += HandOnSelectionChanged;
            this.deviceInfoBehaviour_ = deviceInfoBehaviour;
        }

        private void HandOnSelectionChanged()
        {
            // Handlers must come off the old channel before channel_ is replaced, or that channel
            // would keep writing its changes to this display.
            if (channel_ != null)
            {
                channel_.ChannelName.NameChanged -= UpdateName;
                channel_.Solo.ValueChanged -= UpdateSoloMute;
                channel_.Mute.ValueChanged -= UpdateSoloMute;
                channel_.Fader.DbValueChanged -= UpdateLevel;
                channel_.AutomationMode.ModeChanged -= UpdateAutomationMode;
                channel_.Position.ValueChangedFromSpatializer -= UpdatePosition;
            }

            channel_ = hand_.Selection == null ? null : hand_.Selection.Channel;

            if (channel_ != null)
            {
                channel_.ChannelName.NameChanged += UpdateName;
                channel_.Solo.ValueChanged += UpdateSoloMute;
                // Solo and mute share one handler because the display shows them as one combined
                // state.
                channel_.Mute.ValueChanged += UpdateSoloMute;
                channel_.Fader.DbValueChanged += UpdateLevel;
                channel_.AutomationMode.ModeChanged += UpdateAutomationMode;
                channel_.Position.ValueChangedFromSpatializer += UpdatePosition;
                // The shown Id is one-based: channel Id 0 displays as "1".
                deviceInfoBehaviour_.Id = (channel_.Id + 1).ToString();
            }
            else
            {
                deviceInfoBehaviour_.Id = string.Empty;
            }

            UpdateName();
            UpdateSoloMute();
            UpdatePosition();
            UpdateLevel();
            UpdateAutomationMode();
        }

        private void UpdateAutomationMode()
        {
            deviceInfoBehaviour_.SetAutomationInfo(channel_ != null ? channel_.AutomationMode.Mode : AutomationMode.Off);
        }

        private void UpdateLevel()
        {
            if (channel_ != null)
            {
                // Rounded to one decimal before formatting, so -12.34 dB shows as "-12.3".
                gain_.FormatFromDataType("{0:0.0}", (float) Math.Round(channel_.Fader.dBValue, 1));
                deviceInfoBehaviour_.Level = gain_.String;
            }
            else
            {
                deviceInfoBehaviour_.Level = string.Empty;
            }
        }

        private void UpdateSoloMute()
        {
            bool isSolo = channel_ != null && channel_.Solo.Value;
            bool isMute = channel_ != null && channel_.Mute.Value;
            
            // Both set takes precedence, then mute alone, then solo alone; neither gives SetNone.
            if (isSolo && isMute)
            {
                deviceInfoBehaviour_.SetSoloMute();
            }
            else if (isMute)
            {
                deviceInfoBehaviour_.SetMute();
            }
            else if (isSolo)
            {
                deviceInfoBehaviour_.SetSolo();
            }
            else
            {
                deviceInfoBehaviour_.SetNone();
            }
        }

        private void UpdateName()
        {
            deviceInfoBehaviour_.Name = channel_ == null ? string.Empty : channel_.ChannelName.Value.Truncate(4);
        }

        private void UpdatePosition()
        {
            // Position is shown only for channels placed by the spatializer, matching the one
            // position event subscribed above; otherwise each field shows "---".
            if (channel_ != null && channel_.Position.IsPositionedFromSpatializer)
            {
                positionString_.Spherical = channel_.Position.Spherical;
                deviceInfoBehaviour_.Azimuth = positionString_.Azimuth;
                deviceInfoBehaviour_.Elevation = positionString_.Elevation;
                deviceInfoBehaviour_.Distance = positionString_.Distance;
            }
            else
            {
                deviceInfoBehaviour_.Azimuth = "---";
                deviceInfoBehaviour_.Elevation = "---";
                deviceInfoBehaviour_.Distance = "---";
            }
        }
    }
}
