using System;
using TorlaNor.ralvaRaAnimations;

namespace TorlaNor
{
    /// <summary>
    /// The position keyframes recorded for one channel during a take; disposing detaches it from
    /// the channel.
    /// </summary>
    public interface IChannelAutomationRecording : IDisposable
    {
        SerializableList<PositionAutomation> Automations { get; }
        string ChannelName { get; }
        int ChannelNumber { get; }

        /// <summary>
        /// Write-only: the session recorder pushes the time relative to the take start.
        /// </summary>
        float Timecode { set; }

        void EndRecording();
    }
}
