/*
 * Keeps one main-space source per channel of the virtual session, growing or shrinking a stack
 * whenever the channel count changes.
 */
using System.Collections.Generic;
using TorlaNor.Core;

namespace TorlaNor
{
    public class MainSpaceSourceList
    {
        private readonly IMainSpaceSourceListBehaviour behaviour_;
        private readonly IVirtualSession virtualSession_;
        private readonly IMainSpaceSourceFactory sourceFactory_;
        private readonly Stack<IMainSpaceSource> items_ = new Stack<IMainSpaceSource>();

        public MainSpaceSourceList(IMainSpaceSourceListBehaviour behaviour, IVirtualSession virtualSession,
            IMainSpaceSourceFactory sourceFactory = null)
        {
            behaviour_ = behaviour;
            virtualSession_ = virtualSession;
            sourceFactory_ = sourceFactory ?? new MainSpaceSourceFactory();
            // Nothing is built until the first ChannelCountChanged event.
            virtualSession_.ChannelCountChanged += OnChannelCountChanged;
        }

        private void OnChannelCountChanged()
        {
            // Channels are added in index order and removed newest first. Going from 3 to 5
            // channels creates channels 3 and 4; going back to 2 disposes 4, 3 and 2 in turn.
            while (items_.Count < virtualSession_.ChannelCount)
            {
                items_.Push(sourceFactory_.Create(behaviour_.CreateNewSource(), virtualSession_.GetChannel(items_.Count)));
            }

            while (items_.Count > virtualSession_.ChannelCount)
            {
                items_.Pop().Dispose();
            }
        }
    }
}
