/*
 * Connects a normalized 0 to 1 gain parameter to a text control that shows and edits decibels.
 * Parameter changes are remapped linearly onto -96 to 24 dB for display, and the parameter's
 * Disabled event disables the behaviour. Drags, typed values, alt-clicks, touches and releases on
 * the behaviour go through one FeedbackGuard back to the parameter. Every subscribed delegate is
 * stored so Dispose can remove the same instances.
 */
using System;
using UnityEngine;

namespace TorlaNor.Core
{
    public class GainTextPresenter : IDisposable
    {
        private readonly IVirtualParameter gainParameter_;
        private readonly Action onGainChangedInDaw_;
        private readonly Action onDisabledInDaw_;
        private readonly IGainTextBehaviour gainTextBehaviour_;

        private readonly Action<float> onDraggedFromBehaviour_;
        private readonly Action onGainAltClickedFromBehaviour_;
        private readonly Action<float> onGainEndEditedFromBehaviour_;
        private readonly Action onTouchedFromBehaviour_;
        private readonly Action onReleasedFromBehaviour_;

        /// <summary>
        /// Decibels changed per unit of drag movement; a drag of 10 changes the gain by 3 dB.
        /// </summary>
        private const float distanceToDecibelScale_ = 0.3f;
        private const float minDecibel_ = -96f;
        private const float maxDecibel_ = 24f;
        /// <summary>
        /// Normalized value that the linear remap turns into 0 dB: (0 - (-96)) / (24 - (-96)) = 96
        /// / 120 = 0.8.
        /// </summary>
        private const float normalizedZeroDecibel_ = 0.8f;

        public GainTextPresenter(IVirtualParameter gainParameter, IGainTextBehaviour behaviour)
        {
            gainParameter_ = gainParameter;
            gainTextBehaviour_ = behaviour;

            var feedbackGuard = new FeedbackGuard();

            onGainChangedInDaw_ = () =>
            {
                // Linear remap, e.g. a parameter value of 0.5 gives -96 + 0.5 * 120 = -36 dB.
                behaviour.Gain = MathUtility.Remap(gainParameter_.Value, 0, 1, minDecibel_, maxDecibel_);
            };

            onDisabledInDaw_ = behaviour.Disable;

            onDraggedFromBehaviour_ = feedbackGuard.Add<float>((yMovement) =>
            {
                // Starts from the gain currently shown rather than from the parameter, then clamps
                // so the remap stays within 0 to 1; e.g. 20 dB with a yMovement of 20 gives 26 dB,
                // which is clamped to 24 dB and maps to 1.
                float gain = gainTextBehaviour_.Gain + yMovement * distanceToDecibelScale_;
                gain = Mathf.Clamp(gain, minDecibel_, maxDecibel_);
                gainParameter_.Value = MathUtility.Remap(gain, minDecibel_, maxDecibel_, 0, 1f);
            });
            
            // Touch state is stored on the parameter as an int, so the FaderState values are cast.
            onTouchedFromBehaviour_ = feedbackGuard.Add(() => { gainParameter_.TouchState = (int) FaderState.Touched; });
            onReleasedFromBehaviour_ = feedbackGuard.Add(() => { gainParameter_.TouchState = (int) FaderState.NotTouched; });

            onGainAltClickedFromBehaviour_ = feedbackGuard.Add(() => { gainParameter_.Value = normalizedZeroDecibel_; });
            // Inverse of the display remap: a typed value of -36 dB gives (-36 + 96) / 120 = 0.5.
            onGainEndEditedFromBehaviour_ = feedbackGuard.Add<float>((decibel) =>
            {
                gainParameter_.Value = MathUtility.Remap(decibel, minDecibel_, maxDecibel_, 0f, 1f);
            });

            gainParameter_.ValueChanged += onGainChangedInDaw_;
            gainParameter_.Disabled += onDisabledInDaw_;
            gainTextBehaviour_.GainTouched += onTouchedFromBehaviour_;
            gainTextBehaviour_.GainReleased += onReleasedFromBehaviour_;
            gainTextBehaviour_.GainDragged += onDraggedFromBehaviour_;
            gainTextBehaviour_.GainAltClicked += onGainAltClickedFromBehaviour_;
            gainTextBehaviour_.GainEndEdited += onGainEndEditedFromBehaviour_;
        }

        public void Dispose()
        {
            gainParameter_.ValueChanged -= onGainChangedInDaw_;
            gainParameter_.Disabled -= onDisabledInDaw_;
            gainTextBehaviour_.GainTouched -= onTouchedFromBehaviour_;
            gainTextBehaviour_.GainReleased -= onReleasedFromBehaviour_;
            gainTextBehaviour_.GainDragged -= onDraggedFromBehaviour_;
            gainTextBehaviour_.GainAltClicked -= onGainAltClickedFromBehaviour_;
            gainTextBehaviour_.GainEndEdited -= onGainEndEditedFromBehaviour_;
        }
    }
}
