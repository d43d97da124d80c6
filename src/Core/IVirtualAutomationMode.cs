using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a virtual 
    /// automation mode.
    /// A virtual automation mode is meant to serve the purpose of a mapping
    /// logic that is able to map the (SPAT-CON) concepts of "automation-modes"
    /// in the language of the connected DAW which makes it possible to share 
    /// a common "vocabulary" when it comes to setting up audio sources  
    /// Since there are various values that define a automation-mode at the level of
    /// a daw (varies from daw to daw) the idea is to map the specific to the DAW conform 
    /// values into a common language that is universally used in the VR system.
    /// </summary>
    public interface IVirtualAutomationMode:IDisposable
    {
        /// <summary>
        /// Mode in the shared AutomationMode vocabulary, mapped to and from the DAW's own values.
        /// </summary>
        AutomationMode Mode { get; set;}

        event Action ModeChanged;
    }
}
