/*
 * Manages the per-channel recordings for a take and feeds them a take-relative time.
 * StartRecording fixes the start from the last timecode received and disposes the previous take's
 * recordings. It then creates one recording for each visible channel positioned from the
 * spatializer, and each later timecode reaches them minus that start. EndRecording closes them
 * with a final sample, and GetRecordings returns the live list used for export.
 */
using TorlaNor.Core;
using System;
using System.Collections.Generic;

namespace TorlaNor
{
    public class SessionRecorder : ISessionRecorder, IDisposable
    {
        private readonly IVirtualSession virtualSession_;
        private readonly IChannelAutomationFactory channelAutomationFactory_;
        private readonly List<IChannelAutomationRecording> channelRecordings_;
        private float timecode_;
        
        public SessionRecorder(IVirtualSession virtualSession, IChannelAutomationFactory channelAutomationFactory = null)
        {
            virtualSession_ = virtualSession;
            channelAutomationFactory_ = channelAutomationFactory ?? new ChannelAutomationFactory();
            channelRecordings_ = new List<IChannelAutomationRecording>();
        }

        public float Timecode
        {
            set
            {
                timecode_ = value;
                if (channelRecordings_ == null) {
                    return;
                }
                foreach (var recording in channelRecordings_) {
                    // Stored times are relative to the take: with StartTimecode 12.5, a timecode
                    // of 15.0 is stamped 2.5.
                    recording.Timecode = value - StartTimecode;
                }
            }
        }

        public float StartTimecode
        {
            get;
            set;
        }

        public void StartRecording()
        {
            // StartTimecode is whatever Timecode was last set to, or 0 if none has arrived yet.
            StartTimecode = timecode_;
            // The previous take's recordings survive until here so they can be exported after
            // EndRecording; disposing them unsubscribes them from position changes.
            CleanUpPreviousRecordings();
            var channelCount = virtualSession_.ChannelCount;
            for(var i = 0; i < channelCount; i++) {
                var channel = virtualSession_.GetChannel(i);
                // Hidden channels and channels not positioned by the spatializer get no recording,
                // and so no file on export.
                if(channel.IsVisible && channel.Position.IsPositionedFromSpatializer) {
                    channelRecordings_.Add(channelAutomationFactory_.CreateAutomationRecord(channel));
                }
            }
        }

        private void CleanUpPreviousRecordings()
        {
            foreach(var recording in channelRecordings_) {
                recording.Dispose();   
            }
            channelRecordings_.Clear();
        }

        public void EndRecording()
        {
            foreach(var recording in channelRecordings_) {
                recording.EndRecording();   
            }
        }

        public List<IChannelAutomationRecording> GetRecordings()
        {
            // Returns the list itself, not a copy; the next StartRecording clears it.
            return channelRecordings_;
        }
        
        public void Dispose()
        {
            CleanUpPreviousRecordings();
        }
    }
}
