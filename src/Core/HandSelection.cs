/*
 * Ties a virtual channel to at most one hand at a time, with the hand and the selection pointing
 * at each other. Selection gives the held hand's InteractionHand, or None when no hand is held.
 * Select(null) clears the hand but still raises SelectionChanged.
 */
namespace TorlaNor.Core
{
    public abstract class IHandSelection
    {
        public abstract IVirtualChannel Channel { get; }

        public abstract InteractionHand Selection { get; }
        public abstract void Select(IHand hand);
        public abstract event System.Action SelectionChanged;
    }

    public class HandSelection: IHandSelection
    {
        private readonly IVirtualChannel channel_;

        public HandSelection(IVirtualChannel channel)
        {
            channel_ = channel;
        }

        public override InteractionHand Selection
        {
            get { return hand_ == null ? InteractionHand.None : hand_.InteractionHand; }
        }

        public override IVirtualChannel Channel
        {
            get { return channel_; }
        }

        private IHand hand_;

        /// <summary>
        /// Claims the hand for this channel: the hand is pointed at this selection, then the
        /// channel it held before, if another, is told to release it.
        /// </summary>
        public override void Select(IHand hand)
        {
            hand_ = hand;
            if (hand != null)
            {
                // This is read before the call below, because Hand.Select replaces hand.Selection
                // with this.
                var previousSelection = hand.Selection;
                ((Hand)hand).Select(this);
                if (previousSelection != null && previousSelection != this)
                {
                    previousSelection.Channel.DeselectHand(hand.InteractionHand);
                }
            }
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        public override event System.Action SelectionChanged;
    }
}
