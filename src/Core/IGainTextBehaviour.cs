using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description of a gain text controller/behaviour.
    /// It basically has the same capabilities like a <see cref="ILevelTextBehaviour"/> with the 
    /// slight difference that the value is represented in a different way.
    /// </summary>
    public interface IGainTextBehaviour
    {
        /// <summary>
        /// Read and write gain value; the events below report how the user edits it.
        /// </summary>
        float Gain { get; set;}

        /// <summary>
        /// Raised continuously while dragging, carrying the new gain.
        /// </summary>
        event Action<float> GainDragged;

        event Action GainTouched;

        event Action GainReleased;

        /// <summary>
        /// Alternate click, the gesture separate from a normal touch.
        /// </summary>
        event Action GainAltClicked;

        /// <summary>
        /// Raised once when an edit is committed, carrying the final gain.
        /// </summary>
        event Action<float> GainEndEdited;

        /// <summary>
        /// Turns off user interaction with this gain text.
        /// </summary>
        void Disable();
    }
}
