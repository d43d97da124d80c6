namespace TorlaNor
{
    /// <summary>
    /// The backdrops by their index in the background dropdown and material list; 0 is the
    /// default backdrop.
    /// </summary>
    public enum Background
    {
        Default = 0,
        Cinema = 1,
        Studio = 2
    }
}
