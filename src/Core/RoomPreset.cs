/*
 * Tracks a track's room preset number over "/track/{n}/roompreset", where n is trackId plus one.
 * Setting PresetId only sends the number. The stored id changes only when the DAW reports a value,
 * and RoomPresetChanged fires only when that value differs from the stored one.
 */
using System;

namespace TorlaNor.Core
{

    public class RoomPreset : IRoomPreset, IDisposable
    {
        public event Action RoomPresetChanged = () => {};
        
        public RoomPreset(int trackId, IOscTransmitter oscTransmitter, IOscReceiver oscReceiver, IOscControlFactory<int> oscControlFactory = null)
        {
            roomPresetControl_ = (oscControlFactory ?? new OscControlFactory<int>()).Create(oscTransmitter, oscReceiver, ValueReceived, String.Format("/track/{0}/roompreset", trackId + 1));
        }

        public int PresetId
        {
            get => presetId_;
            set => roomPresetControl_.SendValue(value);
        }

        public bool IsSupported
        {
            get
            {
                // The stored id starts at 0, so a track counts as unsupported until a positive
                // preset id is received.
                return PresetId > 0;
            }
        }

        private void ValueReceived(int value)
        {
            if (value == presetId_)
            {
                return;
            }
            presetId_ = value;
            RoomPresetChanged();
        }

        public void Dispose()
        {
            if (roomPresetControl_ != null)
            {
                roomPresetControl_.Unbind();
            }
        }

        private readonly IOscControl<int> roomPresetControl_;

        private int presetId_;
    }
}
