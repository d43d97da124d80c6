/*
 * Records one channel's position samples for a take. The constructor copies the channel's name and
 * id, subscribes to position changes and stores a first sample. Each change adds a sample stamped
 * with the Timecode the session recorder last set. EndRecording stops listening and adds a closing
 * sample; Dispose only stops listening.
 */
using TorlaNor.Core;
using TorlaNor.ralvaRaAnimations;
using System;

namespace TorlaNor
{
    public class ChannelAutomationRecording : IChannelAutomationRecording, IDisposable
    {
        private SerializableList<PositionAutomation> automations_;
        private string channelName_;
        private int channelNumber_;
        private ISpatialPosition spatialPosition_;
        
        public ChannelAutomationRecording(IVirtualChannel channel)
        {
            automations_  = new SerializableList<PositionAutomation>();
            channelName_   = channel.ChannelName.Value;
            channelNumber_ = channel.Id;
            spatialPosition_ = channel.Position;
            spatialPosition_.ValueChange += RecordPosition;
            // Timecode still has its default of zero here, so the first sample marks the start of
            // the take.
            RecordPosition();
        }
        public SerializableList<PositionAutomation> Automations => automations_;
        public string ChannelName => channelName_;
        public int ChannelNumber => channelNumber_;
        public float Timecode
        {
            get;
            set;
        }

        public void Dispose()
        {
            spatialPosition_.ValueChange -= RecordPosition;
        }
        
        public void EndRecording()
        {
            spatialPosition_.ValueChange -= RecordPosition;
            // The closing sample at the current Timecode extends the curve to the end of the take
            // even if the position stopped changing earlier.
            RecordPosition();
        }

        private void RecordPosition()
        {
            automations_.Add(new PositionAutomation(Timecode, spatialPosition_.Cartesian));
        }
    }
}
