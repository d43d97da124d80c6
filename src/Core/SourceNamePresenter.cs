/*
 * Shows a channel's name on a behaviour, truncated to four characters. It updates on every name
 * change and once at construction, and Dispose unsubscribes.
 */
using System;

namespace TorlaNor.Core
{
    public class SourceNamePresenter : IDisposable
    {
        private readonly IText channelName_;
        private readonly Action onChannelNameChanged_;

        public SourceNamePresenter(IVirtualChannel channel, ISourceNameBehaviour behaviour)
        {
            channelName_ = channel.ChannelName;

            onChannelNameChanged_ = (() =>
            {
                behaviour.Name = channelName_.Value.Truncate(4);
            });

            channelName_.NameChanged += onChannelNameChanged_;
            // Sets the initial name directly, with the same four-character truncation the handler
            // uses.
            behaviour.Name = channelName_.Value.Truncate(4);
        }

        public void Dispose()
        {
            channelName_.NameChanged -= onChannelNameChanged_;
        }
    }
}
