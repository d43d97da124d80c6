using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a single input pointer, 
    /// be it a hand, a gaze or a controller of some sort.
    /// Essentially, this is used to rationalize the editor-specific mouse pointer
    /// into a quasi-rudimentary Hand input, so that it can be fed directly into 
    /// a Selection as any other Hand.
    /// </summary>
    public interface IHand
    {
        /// <summary>
        /// Gets the hand.
        /// </summary>
        InteractionHand InteractionHand { get;}

        /// <summary>
        /// Gets the selector to this IHand (selects only if the target of the selection is this IHand).
        /// </summary>
        IHandSelection Selection { get;}

        /// <summary>
        /// Used to router the SelectionChanged event of Isselection.
        /// </summary>
        event Action SelectionChanged;
    }
}
