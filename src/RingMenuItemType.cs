namespace TorlaNor
{
    /// <summary>
    /// This enum describes the types of the items being seen (rendered) in the RingMenu.
    /// </summary>
    public enum RingMenuItemType
    {
        /// <summary>
        /// Implicit values; Position is 0 and the default.
        /// </summary>
        Position,
        SoloMute,
        Level,
        Automation,
        PlayPause
    }
}
