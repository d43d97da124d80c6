using System;

namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description for a ToggleButtonNode.
    /// </summary>
    public interface IToggleButtonNode
    {
        /// <summary>
        /// Toggles the state.
        /// </summary>
        void Toggle();

        /// <summary>
        /// Triggered when a state change is happening.
        /// </summary>
        event Action StateChanged;

        /// <summary>
        /// Retrieves this instance tate.
        /// </summary>
        bool State { get; }
    }
}
