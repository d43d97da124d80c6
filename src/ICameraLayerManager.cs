namespace TorlaNor
{
    /// <summary>
    /// Shows or hides the help overlay layers on the VR camera, all at once or one at a time.
    /// </summary>
    public interface ICameraLayerManager
    {
        void ShowAll();
        void HideAll();
        void HideLeftDeviceGripHelpOverlay();
        void HideRightDeviceGripHelpOverlay();
        void HideLeftDeviceTriggerHelpOverlay();
        void HideRightDeviceTriggerHelpOverlay();
        void HideLeftDeviceModeHelpOverlay();
        void HideRightDeviceModeHelpOverlay();
    }
}
