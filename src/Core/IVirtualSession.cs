using System;
using System.Collections.Generic;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a virtual session.
    /// A virtual session holds a collection of IVirtualChannel-instances and 
    /// provides additional services plus the "glue" logic for the entire system.
    /// </summary>
    public interface IVirtualSession
    {
        IVirtualSessionAutomationMode SessionAutomationMode { get; }
        IZeroDbPosition ZeroDbPosition { get; }
        /// <summary>
        /// The list object is returned directly; use the events to follow changes instead of
        /// holding onto a snapshot.
        /// </summary>
        List<IVirtualChannel> Channels { get;}
        /// <summary>
        /// Looks up a channel by its Id.
        /// </summary>
        IVirtualChannel GetChannel(int id);
        int ChannelCount { get;}
        event Action ChannelCountChanged;
        event Action<IVirtualChannel> ChannelAdded;
        event Action<IVirtualChannel> ChannelRemoved;
    }
}
