using System;
using UnityEngine;
using UnityEngine.UI;

namespace TorlaNor
{
    /// <summary>
    /// Class for TimelineWithoutTextBehaviour and Timeline prefabs, also controlling the TimelineEvent
    /// </summary>
    public class TimelineBehaviour : MonoBehaviour, ITimelineBehaviour
    {
        [SerializeField] 
        private Transform sliderTransform;
        [SerializeField]
        private Text tcStartText;
        [SerializeField] 
        private Text tcText;
        [SerializeField] 
        private Text lenText;
        [SerializeField] 
        private Transform filledSliderTrans;
        [SerializeField]
        private Slider.SliderEvent onSliderChangeEvent;

        [SerializeField]
        private float scrubUpdateLength = 0.1f;
        
        private float fps_ = 30.0f;
        private Material sliderMaterial_;

        private float timeCode_ = 0;
        private float timecodeOffset_ = 0;
        private float lastTimecodeOffset_ = 0;
        private float videoLength_;
        private float lastVideoLength_;

        private float lastScrubTime_;

        private event Action TimecodeChange = () => { };

        private void Awake()
        {
            // Reading material creates a per-renderer copy, which is then assigned as shared so it
            // is not shared with other sliders.
            sliderMaterial_ = sliderTransform.GetComponent<Renderer>().material;
            sliderTransform.GetComponent<Renderer>().sharedMaterial = sliderMaterial_;

            // Every SetTimecode call raises this, so the slider redraws whenever the timecode,
            // offset or length changes.
            TimecodeChange += OnTimecodeChanged;
        }
        
        /// <summary>
        /// Sets the FilledSlider size and SliderTransform position to the match the timecode
        /// </summary>
        private void OnTimecodeChanged()
        {
            // A zero length would divide by zero, so the slider is left unchanged.
            if (videoLength_ > 0)
            {
                // The progress is taken after the offset; e.g. timecode 15 with offset 5 and
                // length 20 gives 0.5.
                var progress = (timeCode_ - timecodeOffset_) / videoLength_;
                progress = Mathf.Clamp(progress, 0, 1);

                filledSliderTrans.localScale = new Vector3(progress, 1, 1);
                var pos = sliderTransform.localPosition;
                pos.x = progress;
                sliderTransform.localPosition = pos;
            }
        }

        /// <summary>
        /// Sets the transform position to the new scrub position
        /// </summary>
        /// <param name="deviceHandle">The device transform that holds the sliders transform</param>
        /// Invoke: Sends the new scrub position, release event
        public void SetSliderTransform(GameObject deviceHandle)
        {
            // Limits scrubbing to once per update interval, 0.1 seconds by default; calls in
            // between are dropped.
            if (!(scrubUpdateLength + lastScrubTime_ < Time.time)) return;

            sliderTransform.position = deviceHandle.transform.position;
            Vector3 localPos = sliderTransform.localPosition;
            // The slider's local x runs from 0 to 1, so the clamped local position is also the
            // fill fraction.
            localPos = new Vector3(Mathf.Clamp(localPos.x, 0, 1), 0, 0);
            sliderTransform.localPosition = localPos;
            filledSliderTrans.localScale = new Vector3(localPos.x, 1, 1);

            // Always true here since the early return checked the same condition.
            if (scrubUpdateLength + lastScrubTime_ < Time.time)
            {
                onSliderChangeEvent.Invoke(sliderTransform.localPosition.x);
            }

            // Only updated when a scrub went through, so the interval counts from the last
            // accepted scrub.
            lastScrubTime_ = Time.time;
        }
        
        /// <summary>
        /// Sets the timecode text using the parameters
        /// </summary>
        /// <param name="timecode"> The current timecode</param>
        /// <param name="videoLength"> The current video session length</param>
        /// <param name="fps"> Frame per second</param>
        public void SetTimecode(float timecode, float videoLength, float fps)
        {
            timeCode_ = timecode;
            videoLength_ = videoLength;
            fps_ = fps;

            tcText.text = TimecodeFormatter.FormatToHH_MM_SS_FRAMES(timecode, fps);

            var timechanged = false;
            // The start text is rebuilt only when the offset has changed, which also forces the
            // end text to update.
            if (timecodeOffset_ != lastTimecodeOffset_)
            {
                tcStartText.text = TimecodeFormatter.FormatToHH_MM_SS_FRAMES(timecodeOffset_, fps);
                lastTimecodeOffset_ = timecodeOffset_;
                timechanged = true;
            }

            if (videoLength_ != lastVideoLength_ || timechanged)
            {
                // The end text shows length plus offset; e.g. length 20 with offset 5 reads as 25
                // seconds.
                lenText.text = TimecodeFormatter.FormatToHH_MM_SS_FRAMES(videoLength_ + timecodeOffset_, fps);
                lastVideoLength_ = videoLength_;
            }

            TimecodeChange.Invoke();
        }

        /// <summary>
        /// Sets the timecode and triggers the TimecodeChange event
        /// </summary>
        /// <param name="timecodeOffset">The added offset timecode to today's timecode</param>
        public void SetTimecodeOffset(float timecodeOffset)
        {
            timecodeOffset_ = timecodeOffset;
            // Reuses the stored timecode, length and frame rate, so the texts are rebuilt with the
            // new offset.
            SetTimecode(this.timeCode_, videoLength_, fps_);
        }

        /// <summary>
        /// Sets the session length and triggers the TimecodeChange event.
        /// </summary>
        /// <param name="sessionLength">The length of the session that timecode is applied to</param>
        public void SetSessionLength(float sessionLength)
        {
            SetTimecode(timeCode_, sessionLength, fps_);
        }
    }
}
