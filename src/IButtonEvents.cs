namespace TorlaNor
{
    /// <summary>
    /// The events a button raises: click, and its active and inactive state.
    /// </summary>
    public interface IButtonEvents
    {
        void InvokeActiveButtonEvent(bool isOn);
        void InvokeInactiveButtonEvent(bool isOn);
        void InvokeOnClickEvent();
    }
}
