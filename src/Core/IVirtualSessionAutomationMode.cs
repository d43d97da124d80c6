using System;

namespace TorlaNor.Core
{
    /// <summary>
    /// This interface serves as a meta description for a vurtual session automation mode.
    /// A Virtual session automation mode handles the state of the automation modification 
    /// on the level of a full session e.g. Logic Pro X.
    /// </summary>
    public interface IVirtualSessionAutomationMode : IDisposable
    {
        /// <summary>
        /// Read-only; the session mode comes from the DAW.
        /// </summary>
        SessionAutomationMode Mode { get; }

        event Action SessionModeChanged;
    }
}
