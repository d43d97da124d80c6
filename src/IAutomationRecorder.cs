using System;

namespace TorlaNor
{
    /// <summary>
    /// Starts and finishes a take of position automation.
    /// </summary>
    public interface IAutomationRecorder
    {
        event Action OnStartRecording;
        event Action OnFinishRecording;

        /// <summary>
        /// Starts a take when none is running, otherwise finishes the running one.
        /// </summary>
        void ToggleRecording();
    }
}
