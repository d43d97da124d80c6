namespace TorlaNor.Core
{
    /// <summary>
    /// This enum contains all the states a virtual audio source can have in regards of automation.
    /// </summary>
    public enum AutomationMode
    {
        Off = 0,
        Trim = 1,
        Read = 2,
        Touch = 3,
        Write = 4,
        Latch = 5,
        LatchPreview = 6,
        /// <summary>
        /// The SKI values start at 10, kept apart from the standard modes 0 to 6, so code that
        /// checks ranges must handle the gap.
        /// </summary>
        SKI_Off = 10,
        SKI_Read = 11,
        SKI_ReadWrite = 12
    }
}
