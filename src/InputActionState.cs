namespace TorlaNor
{
    /// <summary>
    /// This enum indicates what state an ActionJob is currently in.
    /// The VRIF models input as events, this enum helps a Controller
    /// to know if it should fire Pressed or Released and set IsLocked accordingly.
    /// </summary>
    public enum InputActionState
    {
        /// <summary>
        /// Only two states, so a controller fires Pressed on the change Idle to Pressed and
        /// Released on the change back.
        /// </summary>
        Idle,
        Pressed
    }
}
