namespace TorlaNor
{
    /// <summary>
    /// This enum indicates the different Surface types that are used 
    /// as corner stones for VR interaction.
    /// </summary>
    internal enum Surface
    {
        /// <summary>
        /// Internal to this assembly; implicit values starting at SourceList = 0.
        /// </summary>
        SourceList,
        Meterbridge,
        Dashboard,
        Roompresetlist
    }
}
