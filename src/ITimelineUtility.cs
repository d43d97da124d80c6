namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description for a timelien util, which 
    /// offers certain methods for checking & calculating various timeline related 
    /// values.
    /// </summary>
    public interface ITimelineUtility
    {
        /// <summary>
        /// Gets the local position from the specified timecode in seconds.
        /// The timecode 0.0f will be converted/translated to the real local position which
        /// is offsetted by the width of the slider.
        /// </summary>
        /// <returns>The local position.</returns>
        /// <param name="time">Timecode in seconds.</param>
        float GetLocalPosition(float time);

        /// <summary>
        /// Gets the timecode in seconds from specified local position within 
        /// the timeline.
        /// </summary>
        /// <returns>The timecode from local position.</returns>
        /// <param name="localPosition">Local position.</param>
        float GetTimecodeFromLocalPosition(float localPosition);

        /// <summary>
        /// Gets the current timecode (from the timecode provider) translated 
        /// into localposition-range (as a float between 0.0f and 1.0f).
        /// </summary>
        /// <returns>The timecode.</returns>
        float GetTimecode();
    }
}
