/*
 * Reports one combined room preset selection for all channels of a session. When the channel count
 * changes, it unsubscribes from the cached presets, subscribes to each current channel's preset
 * and recomputes. When any preset changes, it refills the selection checker with every channel's
 * preset id and passes the checker's Selection to the behaviour. The checker defaults to a new
 * SelectionChecker when none is given.
 */
using System;
using System.Collections.Generic;

namespace TorlaNor.Core
{
    public class RoomPresetSelectionPresenter : IRoomPresetSelectionPresenter
    {
        /// <summary>
        /// Presets currently subscribed to, kept so that a later channel count change can
        /// unsubscribe exactly these even after the channel list has changed.
        /// </summary>
        private readonly List<IRoomPreset> roomPresetCache_ = new List<IRoomPreset>();

        public RoomPresetSelectionPresenter(IVirtualSession virtualSession,
            IRoomPresetSelectionBehaviour roomPresetSelectionBehaviour, ISelectionChecker selectionChecker = null)
        {
            ISelectionChecker checker = selectionChecker ?? new SelectionChecker();

            Action onRoomPresetChanged = () =>
            {
                checker.Clear();

                foreach( IVirtualChannel channel in virtualSession.Channels )
                {
                    checker.Add(channel.RoomPreset.PresetId);
                }

                roomPresetSelectionBehaviour.RoomPreset = checker.Selection;
            };
            Action onChannelCountChanged = () =>
            {
                foreach (IRoomPreset roomPreset in roomPresetCache_)
                {
                    roomPreset.RoomPresetChanged -= onRoomPresetChanged;
                }
                roomPresetCache_.Clear();

                foreach( IVirtualChannel channel in virtualSession.Channels )
                {
                    channel.RoomPreset.RoomPresetChanged += onRoomPresetChanged;
                    roomPresetCache_.Add(channel.RoomPreset);
                }

                onRoomPresetChanged.Invoke();
            };
            virtualSession.ChannelCountChanged += onChannelCountChanged;
            onChannelCountChanged();
        }
    }
}
