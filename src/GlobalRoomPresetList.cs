/*
 * Lets one room preset list set the preset for every channel at once. Choosing a preset writes its
 * id to each channel whose room preset is supported, skipping the rest, and then highlights that
 * preset in the list. Show and Hide open and close the list.
 */
using TorlaNor.Core;

namespace TorlaNor
{
    public class GlobalRoomPresetList : IShowableBehaviour
    {
        private readonly IRoomPresetList roomPresetList_;

        public GlobalRoomPresetList(
            IVirtualSession virtualSession, 
            IRoomPresetListBehaviour roomPresetListBehaviour,
            IRoomPresetListFactory roomPresetListFactory = null)
        {
            roomPresetListFactory = roomPresetListFactory ?? new RoomPresetListFactory();
            roomPresetList_ = roomPresetListFactory.Create(roomPresetListBehaviour);
            roomPresetList_.PresetSelected += presetId =>
            {
                // The channel count is read when a preset is chosen, so channels added after
                // construction are included.
                for (int i = 0; i < virtualSession.ChannelCount; i++)
                {
                    IRoomPreset roomPreset = virtualSession.Channels[i].RoomPreset;
                    if (!roomPreset.IsSupported)
                    {
                        continue;
                    }
                
                    roomPreset.PresetId = presetId;
                }
            
                roomPresetList_.HighlightPreset(presetId);
            };
        }

        public void Show()
        {
            roomPresetList_.Open();
        }

        public void Hide()
        {
            roomPresetList_.Close();
        }
    }
}
