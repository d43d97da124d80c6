namespace TorlaNor
{
    /// <summary>
    /// Remembers whether an input is held between its press and its release.
    /// </summary>
    public interface ICachedInputAction
    {
        InputActionState State { get; }
        void PressDown();
        void PressUp();
    }
}
