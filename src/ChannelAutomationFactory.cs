/*
 * Creates a ChannelAutomationRecording for a channel; the recording starts listening to the
 * channel's position as soon as it is built.
 */
using TorlaNor.Core;
using TorlaNor.ralvaRaAnimations;

namespace TorlaNor
{
    public class ChannelAutomationFactory : IChannelAutomationFactory
    {
        public IChannelAutomationRecording CreateAutomationRecord(IVirtualChannel channel)
        {
            return new ChannelAutomationRecording(channel);
        }
    }
}
