/*
 * Keeps the video player in step with the DAW transport. Local commands start or stop the video
 * and send the matching Play, Pause or Stop to the DAW. DAW play-state, loop and timecode messages
 * are applied to the video and re-raised as PlayStateChanged, LoopStateChanged and
 * TimecodeChanged. IsPlaying reports isVideoPlaying_, so Play and Stop only act when the state
 * would change.
 */
using TorlaNor.Core;
using System;

namespace TorlaNor
{
    public class TransportController : ITransportController
    {
        private readonly IProjectSettings projectSettings_;
        private readonly IVideoPlayer videoPlayer_;
        private readonly ITransport transport_;
        /// <summary>
        /// Set only by StartVideo and StopVideo, so it follows the commands issued here, not the
        /// media player's own state.
        /// </summary>
        private bool isVideoPlaying_;

        public event Action<float>             TimecodeChanged  = _ => { };
        public event Action<bool>              LoopStateChanged = _ => { };
        public event Action<TransportControlCmd> PlayStateChanged = _ => { };

        public TransportController(IVideoPlayer videoPlayer, IProjectSettings projectSettings, ITransport transport)
        {
            videoPlayer_         = videoPlayer;
            projectSettings_     = projectSettings;
            transport_           = transport;
            transport_.TimecodeFromDawChanged  += OnTimecodeFromDawChanged;
            transport_.LoopStateFromDawChanged += OnLoopStateFromDawChanged;
            transport_.PlayStateFromDawChanged += OnPlayStateFromDawChanged;
        }

        /// <summary>
        /// Last timecode set locally or received from the DAW, in DAW time; the video position is
        /// this value minus TimecodeOffset.
        /// </summary>
        public float Timecode { get; private set; }

        public void LoadVideo()
        {
            videoPlayer_.LoadVideo(projectSettings_.VideoPath);
        }

        public float GetSessionLength()
        {
            return projectSettings_.SessionLength;
        }

        public float GetVideoFrameRate()
        {
            return videoPlayer_.GetFrameRate();
        }
        
        public bool IsPlaying()
        {
            return isVideoPlaying_;
        }

        public void ToggleRepeat()
        {
            transport_.ToggleRepeat();
        }

        public void SetTimecode(float timecode)
        {
            Timecode = timecode;
            transport_.SetTransportTimecode(timecode);
        }

        /// <summary>
        /// Unlike Stop, this sends Stop to the DAW even when the video is not playing.
        /// </summary>
        public void SetStop()
        {
            StopVideo();
            transport_.SetTransportControl(TransportControlCmd.Stop);
        }

        public void Play()
        {
            if(!IsPlaying()) {
                StartVideo();
                transport_.SetTransportControl(TransportControlCmd.Play);
            }
        }

        public void Stop()
        {
            if(IsPlaying()) {
                StopVideo();
                transport_.SetTransportControl(TransportControlCmd.Stop);
            }
        }

        /// <summary>
        /// Pause stops the video just as Stop does; only the command sent to the DAW differs from
        /// TogglePlayStop.
        /// </summary>
        public void TogglePlayPause()
        {
            if(IsPlaying()) {
                StopVideo();
                transport_.SetTransportControl(TransportControlCmd.Pause);
            }
            else {
                StartVideo();
                transport_.SetTransportControl(TransportControlCmd.Play);
            }
        }

        public void TogglePlayStop()
        {
            if(IsPlaying()) {
                StopVideo();
                transport_.SetTransportControl(TransportControlCmd.Stop);
            }
            else {
                StartVideo();
                transport_.SetTransportControl(TransportControlCmd.Play);
            }
        }

        public void ScrubByFrame(int frameDelta)
        {
            // Float division turns frames into seconds: 2 frames at 25 fps move 0.08 s, and -1
            // frame at 30 fps moves about -0.033 s; a zero delta sends nothing.
            var delta = frameDelta/GetVideoFrameRate();
            if(delta != 0) {
                transport_.SetTransportTimecode(Timecode + delta);
                // SetTimecode updates the local Timecode and also sends it to the DAW.
                SetTimecode(Timecode + delta);
            }
        }

        private void OnPlayStateFromDawChanged(TransportControlCmd transportControlCmd)
        {
            switch(transportControlCmd) {
                case TransportControlCmd.Play:
                    StartVideo();
                    break;
                case TransportControlCmd.Pause:
                case TransportControlCmd.Stop:
                    StopVideo();
                    break;
                // Any other command returns before PlayStateChanged, so listeners only hear Play,
                // Pause and Stop.
                default:
                    return;
            } 
            // Raised after the video state is updated, so handlers that call IsPlaying see the new
            // state.
            PlayStateChanged.Invoke(transportControlCmd);
        }

        private void StartVideo()
        {
            videoPlayer_.Play();
            isVideoPlaying_ = true;
        }

        private void StopVideo()
        {
            videoPlayer_.Stop();
            isVideoPlaying_ = false;
        }

        private void OnLoopStateFromDawChanged(bool isRepeat)
        {
            LoopStateChanged.Invoke(isRepeat);
        }

        private void OnTimecodeFromDawChanged(float timecode)
        {
            Timecode = timecode;
            // With DAW timecode 65.0 and TimecodeOffset 5.0 the video seeks to 60.0, while
            // TimecodeChanged still reports the unadjusted 65.0.
            videoPlayer_.JumpToTimecode(Timecode - projectSettings_.TimecodeOffset);
            TimecodeChanged.Invoke(timecode);
        }
    }
}
