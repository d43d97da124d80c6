/*
 * Keeps one source list item per session channel, adding or disposing items whenever the channel
 * count changes. Opening any room preset list closes all of them first. The behaviour's show-all,
 * solo-all and mute-all requests are applied to every session channel.
 */
using System;
using System.Collections.Generic;
using TorlaNor.Core;


namespace TorlaNor
{
    public class SourceList
    {
        private readonly ISourceListBehaviour behaviour_;
        private readonly IVirtualSession virtualSession_;
        private readonly ISourceListItemFactory itemFactory_;
        /// <summary>
        /// Uses a stack, so the item on top belongs to the highest channel index and shrinking
        /// removes channels from the end.
        /// </summary>
        private readonly Stack<ISourceListItem> items_ = new Stack<ISourceListItem>();

        public SourceList(ISourceListBehaviour behaviour, IVirtualSession virtualSession, ISourceListItemFactory itemFactory = null)
        {
            behaviour_ = behaviour;
            virtualSession_ = virtualSession;
            itemFactory_ = itemFactory ?? new SourceListItemFactory();

            behaviour.SetAllSourcesVisible += OnSetAllSourcesVisible;
            behaviour.SetAllSourcesSolo += OnSetAllSourcesSolo;
            behaviour.SetAllSourcesMute += OnSetAllSourcesMute;

            virtualSession_.ChannelCountChanged += OnChannelCountChanged;
            // Called once here so that channels which already exist get items straight away.
            OnChannelCountChanged();
        }

        private void OnChannelCountChanged()
        {
            // The new item's channel index equals the current count. For example, growing from 2
            // to 5 channels creates items for channels 2, 3 and 4, and shrinking from 5 to 3
            // disposes the items for 4 and then 3.
            while (items_.Count < virtualSession_.ChannelCount)
            {
                var item = itemFactory_.Create(behaviour_.CreateNewItem(), virtualSession_.GetChannel(items_.Count));
                
                item.RoomPresetList.Opened += OnRoomPresetListOpened;

                items_.Push(item);
            }

            while (items_.Count > virtualSession_.ChannelCount)
            {
                items_.Pop().Dispose();
            }
        }

        private void OnRoomPresetListOpened()
        {
            // Closes every list, including the one being opened. RoomPresetList raises Opened
            // before opening its behaviour, so this close reaches that list first.
            foreach (var item in items_)
            {
                item.RoomPresetList.Close();
            }
        }

        private void OnSetAllSourcesVisible(bool shouldBeVisible)
        {
            // Iterates the session's channels directly rather than items_, so it covers every
            // channel the session reports.
            for (int i = 0; i < virtualSession_.ChannelCount; ++i)
			{
                virtualSession_.GetChannel(i).IsVisible = shouldBeVisible;
            }
        }

        private void OnSetAllSourcesSolo(bool shouldBeSolo)
        {
            for (int i = 0; i < virtualSession_.ChannelCount; ++i)
			{
                virtualSession_.GetChannel(i).Solo.Value = shouldBeSolo;
            }
        }

        private void OnSetAllSourcesMute(bool shouldBeMute)
        {
            for (int i = 0; i < virtualSession_.ChannelCount; ++i)
			{
                virtualSession_.GetChannel(i).Mute.Value = shouldBeMute;
            }
        }
    }
}
