using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a behaviour which handles automation 
    /// of audio sources.
    /// </summary>
    public interface IAutomationModeSourceBehaviour
    {
        /// <summary>
        /// Sets the automation mode of the audio track.
        /// </summary>
        /// <value>The automation mode.</value>
        AutomationMode AutomationMode { set;}

        /// <summary>
        /// Occurs when automation mode is changed.
        /// </summary>
        event Action<AutomationMode> AutomationModeChanged;
    }
}
