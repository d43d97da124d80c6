/*
 * Drives the transport bar. Init subscribes to timecode, play-state and settings events, and each
 * update recomputes the progress slider and the timecode text. Progress is measured from the
 * project's timecode offset over the session length. The slider and the frame-step buttons map
 * user input back onto the transport controller.
 */
using UnityEngine;
using UnityEngine.UI;
using TorlaNor.Core;

namespace TorlaNor
{
    public class GuiTransportBehaviour : MonoBehaviour
    {
        [SerializeField]
        private Text timecodeText;

        [SerializeField]
        private Slider progressSlider;

        [SerializeField]
        private Image playState;

        private ITransportController transportController_;
        private IProjectSettings projectSettings_;

        public void Init(ITransportController transportController, IProjectSettings projectSettings)
        {
            transportController_ = transportController;
            projectSettings_ = projectSettings;
            projectSettings_.ProjectSettingsChanged += OnProjectSettingsChanged;
            transportController_.TimecodeChanged += OnTimecodeChanged;
            transportController_.PlayStateChanged += OnPlayStateChanged;
        }

        private void OnPlayStateChanged(TransportControlCmd transportCtrlCmd)
        {
            switch (transportCtrlCmd)
            {
                case TransportControlCmd.Play:
                    // The play-state image shows while playing and hides when stopped; any other
                    // command leaves it unchanged.
                    playState.enabled = true;
                    break;
                case TransportControlCmd.Stop:
                    playState.enabled = false;
                    break;
            }
        }

        private void OnTimecodeChanged(float timecode)
        {
            SetTimecode(timecode);
        }

        private void OnProjectSettingsChanged(IProjectSettings settings)
        {
            // Keeps the settings object passed with the event, so later offsets are read from it.
            projectSettings_ = settings;
            SetTimecode(transportController_.Timecode);
        }

        private void SetTimecode(float timecode)
        {
            float progressValue = 0;

            if (transportController_.GetSessionLength() > 0)
            {
                // For example, offset 10 s, session 60 s and timecode 40 s give (40 - 10) / 60 =
                // 0.5. A session length of zero or less leaves progress at 0.
                progressValue = ((timecode - projectSettings_.TimecodeOffset) / transportController_.GetSessionLength());
            }

            progressSlider.GetComponent<SliderEventForwarder>().SetSliderValue(progressValue);

            timecodeText.text = TimecodeFormatter.FormatToHH_MM_SS_FRAMES(timecode, transportController_.GetVideoFrameRate());
        }

        public void UnityEventPlay()
        {
            transportController_.Play();
        }

        public void UnityEventStop()
        {
            transportController_.Stop();
        }

        public void UnityEventScrubByFrameForward()
        {
            // Frame stepping acts only while stopped.
            if (!transportController_.IsPlaying())
            {
                transportController_.ScrubByFrame(1);
            }
        }

        public void UnityEventScrubByFrameBackward()
        {
            if (!transportController_.IsPlaying())
            {
                transportController_.ScrubByFrame(-1);
            }
        }

        public void UnityEventScrubTimeSlider(float progress)
        {
            // This is the inverse of the progress formula: progress 0.5 with offset 10 s and a 60
            // s session seeks to 10 + 0.5 * 60 = 40 s.
            transportController_.SetTimecode(projectSettings_.TimecodeOffset + progress * transportController_.GetSessionLength());
        }
    }
}
