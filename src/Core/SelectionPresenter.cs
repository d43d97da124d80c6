/*
 * Connects a channel's hand selection to a selection behaviour. Selection changes from the channel
 * and select requests from the behaviour pass through one FeedbackGuard, and the current selection
 * is pushed once after subscribing. The channel's own SelectionChanged event calls the behaviour's
 * DeselectHand directly, without the guard.
 */
using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// Syncs hand selection. Dispose undoes every subscription.
    /// </summary>
    public class SelectionPresenter : IDisposable
    {
        private readonly IHandSelection sourceSelection_;
        private readonly Action onChangeFromSelection_;
        private readonly Action onChangeFromDeselection_;
        private readonly IVirtualChannel channel_;
        private readonly ISelectionBehaviour behaviour_;
        private readonly Action<IHand> onSelectFromBehaviour_;

        public SelectionPresenter(IVirtualChannel channel, ISelectionBehaviour behaviour)
        {
            sourceSelection_ = channel.Selection;
            channel_ = channel;
            behaviour_ = behaviour;

            var feedbackGuard = new FeedbackGuard();

            onChangeFromSelection_ = feedbackGuard.Add(() => { behaviour.Selection = sourceSelection_.Selection; });
            sourceSelection_.SelectionChanged += onChangeFromSelection_;
            onChangeFromSelection_();

            onSelectFromBehaviour_ = feedbackGuard.Add<IHand>(sourceSelection_.Select);
            behaviour.SelectionChanged += onSelectFromBehaviour_;
            // Subscribed as a method group; removing the same method group in Dispose works
            // because delegates with the same target and method compare equal.
            channel.SelectionChanged += behaviour.DeselectHand;
        }

        public void Dispose()
        {
            sourceSelection_.SelectionChanged -= onChangeFromSelection_;
            behaviour_.SelectionChanged -= onSelectFromBehaviour_;
            channel_.SelectionChanged -= behaviour_.DeselectHand;
        }
    }
}
