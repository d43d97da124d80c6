/*
 * Mirrors a channel's mute toggle onto a mute behaviour and writes the behaviour's mute changes
 * back to the channel. Both handlers go through one FeedbackGuard. The channel's value is pushed
 * once after subscribing, so the behaviour starts in sync, and Dispose removes both subscriptions.
 */
using System;

namespace TorlaNor.Core
{
    public class MutePresenter : IDisposable
    {
        private readonly IDawToggleControl mute_;
        private readonly Action onChangeFromChannel_;
        private readonly IMuteBehaviour muteBehaviour_;
        private readonly Action muteBehaviourOnMuteChanged_;

        public MutePresenter(IVirtualChannel channel, IMuteBehaviour muteBehaviour)
        {
            mute_ = channel.Mute;
            muteBehaviour_ = muteBehaviour;

            var feedbackGuard = new FeedbackGuard();

            onChangeFromChannel_ = feedbackGuard.Add(() => { muteBehaviour_.Mute = mute_.Value; });
            mute_.ValueChanged += onChangeFromChannel_;
            onChangeFromChannel_();
            // Subscribed after the initial push, so any MuteChanged raised by that push does not
            // reach this handler.
            muteBehaviourOnMuteChanged_ =
                feedbackGuard.Add(() => { mute_.Value = muteBehaviour_.Mute; });
            muteBehaviour_.MuteChanged += muteBehaviourOnMuteChanged_;
        }

        public void Dispose()
        {
            mute_.ValueChanged -= onChangeFromChannel_;
            muteBehaviour_.MuteChanged -= muteBehaviourOnMuteChanged_;
        }
    }
}
