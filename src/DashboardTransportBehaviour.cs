/*
 * Links the dashboard's transport controls to a transport controller in both directions.
 * Controller and project-settings events update the play/pause and repeat toggles and the
 * timeline. The public UnityEvent methods turn button and slider input into controller calls. Init
 * must run before any handler or UI event fires, since every path dereferences the stored
 * controller or settings.
 */
using TorlaNor.Core;
using UnityEngine;

namespace TorlaNor
{
    public class DashboardTransportBehaviour : MonoBehaviour
    {
        [SerializeField] TimelineBehaviour timelineBehaviour;
        [SerializeField] ButtonBehaviour playPauseButtonBehaviour;
        [SerializeField] ButtonBehaviour repeatButtonBehaviour;
        ITransportController transportController_;
        IProjectSettings projectSettings_;

        public void Init(ITransportController transportController, IProjectSettings projectSettings)
        {
            transportController_ = transportController;
            projectSettings_ = projectSettings;
            projectSettings_.ProjectSettingsChanged += OnProjectSettingsChanged;
            transportController_.TimecodeChanged += OnTimecodeChanged;
            transportController_.LoopStateChanged += OnLoopStateChanged;
            transportController_.PlayStateChanged += OnPlayStateChanged;
        }

        void OnPlayStateChanged(TransportControlCmd transportCtrlCmd)
        {
            // The toggle shows as on only for the Play command; every other command shows it off.
            playPauseButtonBehaviour.Controller.SetToggleState(transportCtrlCmd == TransportControlCmd.Play);
        }

        void OnLoopStateChanged(bool isRepeating)
        {
            repeatButtonBehaviour.Controller.SetToggleState(isRepeating);
        }

        void OnTimecodeChanged(float timecode)
        {
            // Length and frame rate are fetched from the controller on each timecode change rather
            // than cached here.
            timelineBehaviour.SetTimecode(timecode, transportController_.GetSessionLength(), transportController_.GetVideoFrameRate());
        }

        void OnProjectSettingsChanged(IProjectSettings settings)
        {
            // Replacing the stored settings means UnityEventSetTimecode uses the new offset from
            // now on.
            projectSettings_ = settings;
            timelineBehaviour.SetTimecodeOffset(settings.TimecodeOffset);
            timelineBehaviour.SetSessionLength(settings.SessionLength);
        }

        public void UnityEventTogglePlayPause()
        {
            transportController_.TogglePlayPause();
        }

        public void UnityEventToggleRepeat()
        {
            transportController_.ToggleRepeat();
        }

        public void UnityEventStop()
        {
            transportController_.SetStop();
        }

        public void UnityEventScrubFrameForward()
        {
            // Frame stepping works only while stopped or paused; while playing, the call is
            // ignored.
            if (!transportController_.IsPlaying())
            { 
                transportController_.ScrubByFrame(1);
            }
        }

        public void UnityEventScrubFrameBackward()
        {
            if (!transportController_.IsPlaying())
            { 
                transportController_.ScrubByFrame(-1);
            }
        }

        public void UnityEventSetTimecode(float normalizedTimecode)
        {
            // Maps a 0 to 1 slider value to absolute time. With an offset of 10 s and a length of
            // 120 s, 0.25 gives 10 + 0.25 × 120 = 40 s.
            transportController_.SetTimecode(projectSettings_.TimecodeOffset + normalizedTimecode * transportController_.GetSessionLength());
        }
    }
}
