namespace TorlaNor
{
    /// <summary>
    /// This interface serves as a meta description for thresholds.
    /// A threshold can be understood as a reset-able check if a given input value 
    /// has changed beyond a certain threshold.
    /// </summary>
    public interface IThreshold
    {
        /// <summary>
        /// Gets a value indicating whether the threshold has been exceeded or not.
        /// </summary>
        /// <value><c>true</c> if exceeded; otherwise, <c>false</c>.</value>
        bool Exceeded { get; }

        /// <summary>
        /// Evaluate the specified input value and compares it to the last value. If 
        /// the value differs more than the defined threshold the flag Exceeded will be
        /// set to true.
        /// </summary>
        /// <param name="input">Input.</param>
        void Evaluate(float input);

        /// <summary>
        /// Resets the threshold, which is to say the next call to Evaluate will
        /// result in the flag Exceeded set to false.
        /// </summary>
        void Reset();
    }
}
