namespace TorlaNor
{
    /// <summary>
    /// The touchpad overlay of the automation tool: mode labels and one highlighted direction.
    /// </summary>
    public interface IAutomationModeTouchpadBehaviour
    {
        void ShowDefaultAutomationModeLabels();
        void ShowSKIAutomationModeLabels();
        void HighlightUp();
        void HighlightRight();
        void HighlightDown();
        void HighlightLeft();
    }
}
