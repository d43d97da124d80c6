/*
 * Mirrors a channel's solo toggle onto a solo behaviour and writes the behaviour's solo changes
 * back to the channel, with both handlers wrapped by one FeedbackGuard. The channel's value is
 * pushed once before the behaviour handler is subscribed, and Dispose removes both.
 */
using System;

namespace TorlaNor.Core
{
    public class SoloPresenter : IDisposable
    {
        private readonly IDawToggleControl solo_;
        private readonly Action onChangeFromChannel_;
        private readonly ISoloBehaviour soloBehaviour_;
        private readonly Action soloBehaviourOnSoloChanged_;

        public SoloPresenter(IVirtualChannel channel, ISoloBehaviour soloBehaviour)
        {
            solo_ = channel.Solo;
            soloBehaviour_ = soloBehaviour;

            var feedbackGuard = new FeedbackGuard();

            onChangeFromChannel_ = feedbackGuard.Add(() => { soloBehaviour.Solo = solo_.Value; });
            solo_.ValueChanged += onChangeFromChannel_;
            onChangeFromChannel_();

            // Added only after the initial push, so that push cannot be echoed back to the channel
            // through this handler.
            soloBehaviourOnSoloChanged_ =
                feedbackGuard.Add(() => { solo_.Value = soloBehaviour.Solo; });
            soloBehaviour_.SoloChanged += soloBehaviourOnSoloChanged_;
        }

        public void Dispose()
        {
            solo_.ValueChanged -= onChangeFromChannel_;
            soloBehaviour_.SoloChanged -= soloBehaviourOnSoloChanged_;
        }
    }
}
