namespace TorlaNor
{
    /// <summary>
    /// This enum indicates what VR platform is currently active on the system.
    /// </summary>
    public enum Platform{
        /// <summary>
        /// Platform values are implicit (SteamVR is 0), so reordering them changes any stored
        /// value.
        /// </summary>
        SteamVR,
        Oculus
    }
}
