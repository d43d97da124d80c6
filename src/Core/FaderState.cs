namespace TorlaNor.Core
{
    /// <summary>
    /// Touch state sent to the DAW with a fader; FaderControl reads exactly 1 as touched.
    /// </summary>
    public enum FaderState
    {
        NotTouched = 0,
        Touched = 1
    }
}
