/*
 * Binds one session channel to its list row. It creates the row's presenters and keeps them with
 * the row behaviour for disposal. It also wires up a room preset list: the row's button toggles
 * the list, picking a preset applies it to the channel when the channel supports presets, and the
 * row tracks whether the list is showing.
 */
using TorlaNor.Core;


namespace TorlaNor
{
    public class SourceListItem : ISourceListItem
    {
        public SourceListItem(ISourceListItemBehaviour behaviour, IVirtualChannel channel, IPresenterFactory presenterFactory = null, IRoomPresetListFactory roomPresetListFactory = null)
        {
            presenterFactory = presenterFactory ?? new PresenterFactory();
            roomPresetListFactory = roomPresetListFactory ?? new RoomPresetListFactory();

            // The shown id is one-based, so a channel with Id 0 is labelled 1.
            behaviour.Id = string.Format("{0:F0}", channel.Id + 1);

            disposables_.Add(behaviour); // behaviour should always be disposed last

            disposables_.Add(presenterFactory.CreateSoloPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateMutePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateAutomationModeTextPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSourceVisibilityPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateSourceNamePresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateLevelTextPresenter(channel, behaviour, 6, "{0:0.0}"));
            disposables_.Add(presenterFactory.CreateSpatializedStatePresenter(channel, behaviour));
            // With these formats a value of 45.6 shows as 46° and a value of 1.23 shows as 1.2.
            disposables_.Add(presenterFactory.CreatePositionTextPresenter(channel, behaviour, "{0:0}°", "{0:0.0}"));
            disposables_.Add(presenterFactory.CreateSelectionPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateVuMeterPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateRoomPresetTextPresenter(channel, behaviour));
            disposables_.Add(presenterFactory.CreateLevelPresenter(channel, behaviour));
            
            // Must be set before the lines below subscribe to its events.
            RoomPresetList = roomPresetListFactory.Create(behaviour.RoomPresetList);
            RoomPresetList.PresetSelected += presetId =>
            {
                // The list closes after any pick, but the channel changes only when it supports
                // room presets.
                if (channel.RoomPreset.IsSupported)
                {
                    channel.RoomPreset.PresetId = presetId;
                }
                
                RoomPresetList.Close();
            };

            RoomPresetList.Opened += () =>
            {
                behaviour.RoomPresetListActive = true;
            };

            RoomPresetList.Closed += () =>
            {
                behaviour.RoomPresetListActive = false;
            };
            
            behaviour.RoomPresetButtonClicked += () =>
            {
                // The button toggles the list: an open list closes, and a closed list opens only
                // for channels that support room presets.
                if (RoomPresetList.IsActive)
                {
                    RoomPresetList.Close();
                }
                else if (channel.RoomPreset.IsSupported)
                {
                    RoomPresetList.Open();
                }
            };

            // Closing here also raises Closed, which clears the row's RoomPresetListActive flag.
            behaviour.Disabled += () => RoomPresetList.Close();
        }

        public void Dispose()
        {
            disposables_.Dispose();
        }

        public IRoomPresetList RoomPresetList { get; private set; }

        private readonly DisposableCollection disposables_ = new DisposableCollection();
    }
}
