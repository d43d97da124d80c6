using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a behaviour that can handle and automation text.
    /// </summary>
    public interface IAutomationModeTextBehaviour
    {
        /// <summary>
        /// Handles a new automation mode text.
        /// </summary>
        /// <value>The automation mode.</value>
        string AutomationMode { set; }

        /// <summary>
        /// Occurs when automation mode is changed.
        /// </summary>
        event Action<AutomationMode> AutomationModeChanged;
    }
}
