namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description for a toggle button behaviour.
    /// A toggle button behaviour is the implementation of a toggle button logic that has
    /// visual impact within the game (usually assigned to a game object). Due to the fact that the system 
    /// rendering might change sometimes, we decided to abstract from underlying visual & audial technology.
    /// </summary>
    public interface IToggleButtonBehaviour
    {
        /// <summary>
        /// Write-only: the behaviour only shows the state it is given and never reports it back, so
        /// callers must keep their own copy of the toggle state.
        /// </summary>
        bool State{set;}

        /// <summary>
        /// Highlighting is separate from State, so a button can be highlighted whether it is on or
        /// off.
        /// </summary>
        void ActivateHighlight();
        void DeactivateHighlight();

        /// <summary>
        /// Gets the game object to which this toggle button logic is assigned to.
        /// </summary>
        /// <value>The game object.</value>
        object GameObject { get;}
    }
}
