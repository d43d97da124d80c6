using TorlaNor.Core;

namespace TorlaNor
{
    public interface IChannelAutomationFactory
    {
        /// <summary>
        /// Starts a new recording of the given channel's position.
        /// </summary>
        IChannelAutomationRecording CreateAutomationRecord(IVirtualChannel channel);
    }
}
