using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// Syncs hand selection. Only the channel-to-behaviour subscription is undone in Dispose.
    /// </summary>
    public class SelectionPresenter : IDisposable
    {
        private readonly IHandSelection sourceSelection_;
        private readonly Action OnChangeFromSelection_;
        private readonly Action OnChangeFromDeselection_;

        public SelectionPresenter(IVirtualChannel channel, ISelectionBehaviour behaviour)
        {
            sourceSelection_ = channel.Selection;

            var feedbackGuard = new FeedbackGuard();

            OnChangeFromSelection_ = feedbackGuard.Add(() => { behaviour.Selection = sourceSelection_.Selection; });
            sourceSelection_.SelectionChanged += OnChangeFromSelection_;
            OnChangeFromSelection_();

            // Guarded with the same guard, so a selection made in the view does not echo back to
            // it.
            behaviour.SelectionChanged += feedbackGuard.Add<IHand>(sourceSelection_.Select);
            channel.SelectionChanged += behaviour.DeselectHand;
        }

        public void Dispose()
        {
            sourceSelection_.SelectionChanged -= OnChangeFromSelection_;
        }
    }
}
