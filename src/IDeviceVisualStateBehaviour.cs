namespace TorlaNor
{
    /// <summary>
    /// Chooses which controller visuals are shown for the current interaction context.
    /// </summary>
    public interface IDeviceVisualStateBehaviour
    {
        void SetMinimapOverlay();
        void SetMainSpaceOverlay();
        void SetTouchAreaOverlay();
        void SetNoOverlay();
        void SetRingMenuOverlay();
        /// <summary>
        /// Shows or hides the outlines of the other surfaces.
        /// </summary>
        void SetOutlinesActive(bool isActive);
    }
}
