/*
 * Keeps one GUI list item per session channel and forwards the list's set-all commands to the
 * channels. Items are created and disposed as the channel count changes. The visible, solo and
 * mute commands write the chosen value to every channel present at that moment.
 */
using System;
using System.Collections.Generic;
using TorlaNor.Core;

namespace TorlaNor
{
    public class GuiSourceList
    {
        private readonly IGuiSourceListBehaviour behaviour_;
        private readonly IVirtualSession virtualSession_;
        private readonly IGuiSourceViewItemFactory itemFactory_;
        private readonly Stack<IGuiSourceListItem> items_ = new Stack<IGuiSourceListItem>();

        public GuiSourceList(IVirtualSession virtualSession, IGuiSourceListBehaviour behaviour, 
            IGuiSourceViewItemFactory itemFactory = null)
        {
            behaviour_ = behaviour;
            virtualSession_ = virtualSession;
            this.itemFactory_ = itemFactory ?? new GuiSourceViewItemFactory();

            behaviour.SetAllSourcesVisible += OnSetAllSourcesVisible;
            behaviour.SetAllSourcesSolo += OnSetAllSourcesSolo;
            behaviour.SetAllSourcesMute += OnSetAllSourcesMute;

            virtualSession_.ChannelCountChanged += OnChannelCountChanged;
            // Builds items for channels that already exist, since the count-changed event covers
            // only later changes.
            OnChannelCountChanged();
        }

        private void OnChannelCountChanged()
        {
            // New items take the next channel index, so going from 3 to 5 channels adds items for
            // channels 3 and 4.
            while (items_.Count < virtualSession_.ChannelCount)
            {
                items_.Push(itemFactory_.Create(behaviour_.CreateNewItem(), 
                    virtualSession_.GetChannel(items_.Count)));
            }
                
            // Shrinking pops the newest items first: going from 5 to 2 disposes the items for
            // channels 4, 3 and 2.
            while (items_.Count > virtualSession_.ChannelCount)
            {
                items_.Pop().Dispose();
            }
        }

        private void OnSetAllSourcesVisible(bool shouldBeVisible)
        {
            for (int i = 0; i < virtualSession_.ChannelCount; i++)
            {
                virtualSession_.GetChannel(i).IsVisible = shouldBeVisible;
            }
        }

        private void OnSetAllSourcesSolo(bool shouldBeSolo)
        {
            for (int i = 0; i < virtualSession_.ChannelCount; i++)
            {
                virtualSession_.GetChannel(i).Solo.Value = shouldBeSolo;
            }
        }

        private void OnSetAllSourcesMute(bool shouldBeMute)
        {
            for (int i = 0; i < virtualSession_.ChannelCount; i++)
            {
                virtualSession_.GetChannel(i).Mute.Value = shouldBeMute;
            }
        }
    }
}
