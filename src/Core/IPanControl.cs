using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a pan control behaviour.
    /// A pan control describes the position of a source audio track within a virtual audio stage. A pan control itself 
    /// is a representation of a specific position (of gain, of loudness) within the language of OSC messages.
    /// </summary>
    public interface IPanControl
    {
        /// <summary>
        /// Sets or retrieves the current value of this PanConrol instance.
        /// </summary>
        /// <value>The value.</value>
        float Value { get; set;}

        /// <summary>
        /// This method triggers sending the touch event to the remote endpoint (DAW).
        /// </summary>
        void Touch();        

        /// <summary>
        /// This method triggers sending the release event to the remote endpoint (DAW).
        /// </summary>
        void Release();

        /// <summary>
        /// This event indicates that the value of this PanControl instance has changed.
        /// </summary>
        event Action ValueChanged;
    }
}
