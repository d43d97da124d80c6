namespace TorlaNor.Core
{
    /// <summary>
    /// This enum indicates what hand was used to select a certain channel: left, right, not valid/unknown.
    /// </summary>
    public enum InteractionHand
    {
        /// <summary>
        /// None is 0 and is the default, meaning no hand.
        /// </summary>
        None,
        Left,
        Right
    }
}
