namespace TorlaNor
{
    /// <summary>
    /// This enum holds the workflow states of a Mover (one half of a Slider)
    /// </summary>
    public enum MoverState
    {
        /// <summary>
        /// StandBy is the default value, because it is the zero member.
        /// </summary>
        StandBy,
        Trying,
        Dragging
    }
}
