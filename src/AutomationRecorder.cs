/*
 * Coordinates one automation take against the transport. StartRecording starts playback and the
 * session recorder, and from then on every transport timecode is forwarded to the session
 * recorder. A DAW pause or stop, FinishRecording or ToggleRecording ends the take: it stops the
 * transport, closes the channel recordings and exports them beside the project. isRecording_ keeps
 * start and finish from running twice, and Dispose detaches both transport handlers.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public class AutomationRecorder : IAutomationRecorder, IDisposable
    {
        private ITransportController transportController_;
        private IVirtualSession virtualSession_;
        private IProjectSettings projectSettings_;
        private ISessionRecorder sessionRecorder_;
        private bool isRecording_;

        public event Action OnStartRecording  = () => { };
        public event Action OnFinishRecording = () => { };

        public AutomationRecorder(ITransportController transportController, IVirtualSession virtualSession, IProjectSettings projectSettings, ISessionRecorder sessionRecorder = null)
        {
            isRecording_ = false;
            projectSettings_ = projectSettings;
            virtualSession_ = virtualSession;
            sessionRecorder_ = sessionRecorder ?? new SessionRecorder(virtualSession_);
            transportController_ = transportController;
            // Timecode is forwarded even when not recording, so the session recorder already holds
            // the current time when StartRecording reads it as the take's start.
            transportController_.TimecodeChanged += OnTimecodeChanged;
            transportController_.PlayStateChanged += OnTransportChanged;
        }

        private void OnTimecodeChanged(float timecode)
        {
            sessionRecorder_.Timecode = timecode;
        }

        private void OnTransportChanged(TransportControlCmd transportControl)
        {
            // Transport changes only matter during a take; a DAW stop with nothing recording is
            // ignored.
            if(!isRecording_) {
                return;
            }
            switch(transportControl)
            {
                case TransportControlCmd.Pause:
                case TransportControlCmd.Stop: // finish recording on stop or pause from daw
                    FinishRecording();
                    break;
                default:
                    break;
            }
        }

        public void StartRecording()
        {
            if(isRecording_) {
                return;
            }
            // A take can only begin from a stopped transport; while playing, the call does nothing
            // and no event fires.
            if(transportController_.IsPlaying()) {
                return;
            }
            transportController_.Play();
            // The session recorder takes its start timecode from whatever timecode it last
            // received.
            sessionRecorder_.StartRecording();
            isRecording_ = true;
            OnStartRecording();
        }

        public void FinishRecording()
        {
            if(!isRecording_) {
                return;
            }
            // Clearing the flag before stopping the transport means any Stop or Pause that then
            // reaches OnTransportChanged returns early instead of finishing the take a second
            // time.
            isRecording_ = false;
            transportController_.Stop();
            sessionRecorder_.EndRecording();
            Export();
            OnFinishRecording();
        }

        public void ToggleRecording()
        {
            if(isRecording_) {
                 FinishRecording();   
            }
            else {
                StartRecording();
            }
        }

        private void Export()
        {   
            var exporter = new AutomationExporter();
            // Drops the last eight characters of ProjectPath to form the base file name; a path
            // shorter than eight characters makes Substring throw ArgumentOutOfRangeException.
            var path = projectSettings_.ProjectPath.Substring(0, projectSettings_.ProjectPath.Length - 8);
            exporter.Export(sessionRecorder_.GetRecordings(), path);
        }

        public void Dispose()
        {
            transportController_.TimecodeChanged -= OnTimecodeChanged;
            transportController_.PlayStateChanged -= OnTransportChanged;
        }
    }
}
