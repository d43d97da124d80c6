using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a selection behaviour.
    /// A selection behaviour handles currently selected hands by a user or a 
    /// visually locked channel. 
    /// </summary>
    public interface ISelectionBehaviour
    {
        /// <summary>
        /// Write-only; InteractionHand.None clears the selection.
        /// </summary>
        InteractionHand Selection { set;}

        event Action<IHand> SelectionChanged;

        void DeselectHand(InteractionHand interactionHand);
    }
}
