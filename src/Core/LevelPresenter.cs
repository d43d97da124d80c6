/*
 * Binds a channel fader to a level behaviour in both directions and mirrors the fader's touch
 * state. Value changes from the fader and level changes from the behaviour go through one
 * FeedbackGuard. Touch, release and reset from the behaviour are forwarded to the fader directly.
 * The constructor pushes the fader value and touch state once after subscribing, so the behaviour
 * starts in sync, and Dispose removes every handler it added.
 */
using System;
using UnityEngine;

namespace TorlaNor.Core
{
    public class LevelPresenter : IDisposable
    {
        private readonly IFaderControl channelFader_;
        private readonly Action onGainChanged_;
        private readonly Action levelChangeFromBehaviour_;
        private readonly Action levelTouchFromBehaviour_;
        private readonly Action levelReleaseFromBehaviour_;
        private readonly Action levelResetFromBehaviour_;
        private readonly ILevelBehaviour behaviour_;
        private readonly Action onTouchChanged_;

        public LevelPresenter(IVirtualChannel channel, ILevelBehaviour behaviour)
        {
            channelFader_ = channel.Fader;
            behaviour_ = behaviour;

            var feedbackGuard = new FeedbackGuard();

            onGainChanged_ = feedbackGuard.Add(() => { behaviour_.Level = channelFader_.Value; });
            channelFader_.ValueChanged += onGainChanged_;
            onGainChanged_();

            // Subscribed after the initial push above, so any LevelChanged raised by that push
            // does not reach this handler.
            levelChangeFromBehaviour_ =
                feedbackGuard.Add(() => { channelFader_.Value = behaviour_.Level; });
            behaviour_.LevelChanged += levelChangeFromBehaviour_;

            levelTouchFromBehaviour_ = () => { channelFader_.TouchState = (int) FaderState.Touched; };
            behaviour_.LevelTouched += levelTouchFromBehaviour_;

            levelReleaseFromBehaviour_ = () => { channelFader_.TouchState = (int) FaderState.NotTouched; };
            behaviour_.LevelReleased += levelReleaseFromBehaviour_;

            levelResetFromBehaviour_ = () => { channelFader_.Reset(); };
            behaviour_.LevelReset += levelResetFromBehaviour_;

            // Reads IsTouched back from the fader rather than tracking touch and release locally,
            // so the behaviour reflects the fader's own touch state.
            onTouchChanged_ = () => { behaviour.IsLeveling = channelFader_.IsTouched; };
            channelFader_.TouchChanged += onTouchChanged_;
            onTouchChanged_();
        }

        public void Dispose()
        {
            channelFader_.ValueChanged -= onGainChanged_;
            behaviour_.LevelChanged -= levelChangeFromBehaviour_;
            behaviour_.LevelTouched -= levelTouchFromBehaviour_;
            behaviour_.LevelReleased -= levelReleaseFromBehaviour_;
            behaviour_.LevelReset -= levelResetFromBehaviour_;
            channelFader_.TouchChanged -= onTouchChanged_;
        }
    }
}
