namespace TorlaNor
{
    /// <summary>
    /// This struct contains information about the current state 
    /// of the VR system/session timer. Just a fancy way of passing 
    /// certain information between core & unity_project layers.
    /// </summary>
    public struct TimerStatus
    {
        /// <summary>
        /// Nested enum, so it is referred to as TimerStatus.Status.
        /// </summary>
        public enum Status { Paused, Running, Finished}

        public Status State;

        /// <summary>
        /// Plain field of a struct; copies do not track later changes to the timer.
        /// </summary>
        public float RemainingTime;
    }
}
