/*
 * Records automation between StartRecording and EndRecording, with the timecode set through a
 * write-only property, and returns the recordings as a list.
 */
using TorlaNor.Core;
using System;
using System.Collections.Generic;

namespace TorlaNor
{
    public interface ISessionRecorder : IDisposable
    {
        void StartRecording();
        float Timecode { set; }
        void EndRecording();
        List<IChannelAutomationRecording> GetRecordings();
    }
}
