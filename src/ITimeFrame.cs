namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description of a component that offers
    /// certain time-related properties that can becalculated on a per-frame-basis.
    /// </summary>
    /// <remarks>
    /// It was introduced to be able to code connect time-bound actions 
    /// in the core layer to DeltaTime/RealtimeSinceStartup related elements at unity GameObject 
    /// layer, so we can dealt with a time-subsytem-initialization abort at project startup.
    /// </remarks>
    public interface ITimeFrame
    {
        /// <summary>
        /// The value of Unity's smoothed deltaTime (DeltaTime multiplied with the artificial time scale).
        /// Calling it does not require Time.realtimeSinceStartup.
        /// </summary>
        /// <value>The smoothed delta time.</value>
        float SmoothedDeltaTime { get; }

        /// <summary>
        /// The value of Unity's unmodified deltaTime (it does not contain Time.realtimeSinceStartup).
        /// </summary>
        /// <value>The delta time.</value>
        float DeltaTime { get; }

        /// <summary>
        /// The identity of a certain point in time (assuming it is called only once per frame).
        /// If it gets called twice or more often than once per frame than it basically 
        /// evaluates the current RealtimeSinceStartup and combines it with the first time frame value 
        /// like: value of first time frame + difference of the current RealtimeSinceStartup to the first time frame value.
        /// </summary>
        /// <value>The absolute time.</value>
        float AbsoluteTime { get; }

        /// <summary>
        /// Gets the real time since startup (floating point value from Time.realtimeSinceStartup) .
        /// </summary>
        /// <value>The realtime since startup.</value>
        float RealtimeSinceStartup { get; }
    }
}
