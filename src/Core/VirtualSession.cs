/*
 * Keeps a list of virtual channels sized by the channel count that arrives from the channel count
 * control. When the count grows, new channels are appended; when it shrinks, channels are removed
 * from the end and disposed. List position and channel id therefore always match, and GetChannel
 * indexes by id.
 */
using System;
using System.Collections.Generic;

namespace TorlaNor.Core
{
    public class VirtualSession : IVirtualSession
    {
        public IVirtualSessionAutomationMode SessionAutomationMode { get; private set; }
        public IZeroDbPosition ZeroDbPosition { get; private set; }
        public int ChannelCount { get; private set; }

        public List<IVirtualChannel> Channels
        {
            get { return channels_; }
        }

        public event Action ChannelCountChanged = () => { };
        public event Action<IVirtualChannel> ChannelAdded = (channel) => { };
        public event Action<IVirtualChannel> ChannelRemoved = (channel) => { };

        readonly List<IVirtualChannel> channels_;

        IOscControl<int> channelCount_;

        public VirtualSession(IOscComponentFactory componentFactory)
        {
            channels_ = new List<IVirtualChannel>();
            channelCount_ = componentFactory.CreateChannelCountControl(value =>
            {
                // ChannelCount still holds the old count here, so both loops use it as their
                // start. For example, going from 3 to 5 adds channels 3 and 4. Going from 5 to 2
                // removes 4, 3 and 2, in that order.
                if (value == ChannelCount) return;
                for (int i = ChannelCount; i < value; i++) AddVirtualChannel(componentFactory, i);
                for (int i = ChannelCount - 1; i >= value; i--) RemoveVirtualChannel(i).Dispose();
                ChannelCount = value;
                ChannelCountChanged();
            });
            SessionAutomationMode = componentFactory.CreateVirtualSessionAutomationMode();
            ZeroDbPosition = componentFactory.CreateZeroPositionControl();
        }

        private void AddVirtualChannel(IOscComponentFactory componentFactory, int index)
        {
            var channel = componentFactory.CreateVirtualChannel(index);
            // ChannelAdded fires before the channel is added to the list, so handlers still see
            // the old list.
            ChannelAdded(channel);
            channels_.Add(channel);
        }

        private IVirtualChannel RemoveVirtualChannel(int id)
        {
            IVirtualChannel channel = channels_[id];
            // ChannelRemoved fires while the channel is still in the list; the caller disposes it
            // afterwards.
            ChannelRemoved(channel);
            channels_.RemoveAt(id);
            return channel;
        }

        public IVirtualChannel GetChannel(int id)
        {
            // An id outside 0 to ChannelCount-1 throws, through the List indexer.
            return channels_[id];
        }
    }
}
