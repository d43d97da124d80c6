/*
 * Shows the name of a channel's room preset, looked up by preset id in RoomPresetList, and updates
 * it on every preset change. Dispose unsubscribes.
 */
using System;

namespace TorlaNor.Core
{
    public class RoomPresetTextPresenter : IDisposable
    {
        private readonly IRoomPreset roomPreset_;
        private readonly IRoomPresetTextBehaviour behaviour_;
        
        public RoomPresetTextPresenter(IVirtualChannel channel, IRoomPresetTextBehaviour behaviour)
        {
            roomPreset_ = channel.RoomPreset;
            behaviour_ = behaviour;
            
            roomPreset_.RoomPresetChanged += OnRoomPresetChanged;
            OnRoomPresetChanged();
        }

        private void OnRoomPresetChanged()
        {
            // IsSupported is checked first, so the lookup is skipped for unsupported presets, and
            // both failure cases show an empty string.
            if (roomPreset_.IsSupported && RoomPresetList.Get().TryGetValue(roomPreset_.PresetId, out string value))
            {
                behaviour_.RoomPresetText = value;
            }
            else
            {
                behaviour_.RoomPresetText = string.Empty;
            }
        }

        public void Dispose()
        {
            roomPreset_.RoomPresetChanged -= OnRoomPresetChanged;
        }
    }
}
