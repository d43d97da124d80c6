/*
 * Shows a channel's meter on a view. Each metering change copies the level and the clip flag to
 * the behaviour, and a clip reset from the view calls ResetClipping on the meter. Both handlers
 * share one FeedbackGuard; they are attached in the constructor and detached by Dispose.
 */
using System;
using UnityEngine;

namespace TorlaNor.Core
{
    public class VuMeterPresenter : IDisposable
    {
        private readonly IVirtualVuMeter virtualVuMeter_;
        private readonly IVuMeterBehaviour behaviour_;
        private readonly Action onMeteringChanged_;
        private readonly Action onClippingReset_;

        public VuMeterPresenter(IVirtualChannel channel, IVuMeterBehaviour behaviour)
        {
            virtualVuMeter_ = channel.VuMeter;
            behaviour_ = behaviour;
            
            FeedbackGuard guard = new FeedbackGuard();
            onMeteringChanged_ = guard.Add(() => {
                behaviour_.MeterValue = virtualVuMeter_.MeterValue;
                behaviour_.IsClipping = virtualVuMeter_.IsClipping;
            });
            virtualVuMeter_.MeteringChanged += onMeteringChanged_;
            // Pushes the current level and clip flag once so the view is correct before the first
            // metering event.
            onMeteringChanged_();

            onClippingReset_ = guard.Add(() => virtualVuMeter_.ResetClipping());
            behaviour_.ClippingReset += onClippingReset_;
        }

        public void Dispose()
        {
            virtualVuMeter_.MeteringChanged -= onMeteringChanged_;
            behaviour_.ClippingReset -= onClippingReset_;
        }
    }
}
