/*
 * Each frame, hides a controller's grip, trigger or touchpad help overlay once that button is
 * released on that side. It then keeps the overall help overlays in step with the project's
 * ShowVrHelpOverlay setting.
 */
using TorlaNor;

namespace TorlaNor
{
    public class ToolTipManager
    {
        private readonly ICameraLayerManager cameraLayerManager_;
        private readonly IProjectSettings projectSettings_;
        private readonly IInputDevices inputDevices_;
        /// <summary>
        /// Starts true, so a first Update with the setting off calls HideAll, while a setting that
        /// starts on causes no call.
        /// </summary>
        private bool isHelpOverlayVisible_ = true;

        public ToolTipManager(
            ICameraLayerManager cameraLayerManager, 
            IProjectSettings projectSettings, 
            IInputDevices inputDevices)
        {
            cameraLayerManager_ = cameraLayerManager;
            projectSettings_ = projectSettings;
            inputDevices_ = inputDevices;
        }

        public void Update()
        {
            // Each check reacts in the frame a button comes up, not while it is held.
            if (inputDevices_.GetLeft().PressedUpGrip)
            {
                cameraLayerManager_.HideLeftDeviceGripHelpOverlay();
            }

            if (inputDevices_.GetRight().PressedUpGrip)
            {
                cameraLayerManager_.HideRightDeviceGripHelpOverlay();
            }

            if (inputDevices_.GetLeft().PressedUpTrigger)
            {
                cameraLayerManager_.HideLeftDeviceTriggerHelpOverlay();
            }

            if (inputDevices_.GetRight().PressedUpTrigger)
            {
                cameraLayerManager_.HideRightDeviceTriggerHelpOverlay();
            }

            if (inputDevices_.GetLeft().PressedUpTouchpad)
            {
                cameraLayerManager_.HideLeftDeviceModeHelpOverlay();
            }

            if (inputDevices_.GetRight().PressedUpTouchpad)
            {
                cameraLayerManager_.HideRightDeviceModeHelpOverlay();
            }

            // ShowAll or HideAll runs only when the setting differs from the last value seen,
            // while the per-button hides above run every frame regardless.
            if (isHelpOverlayVisible_ == projectSettings_.ShowVrHelpOverlay)
            {
                return;
            }

            isHelpOverlayVisible_ = projectSettings_.ShowVrHelpOverlay;
            if (isHelpOverlayVisible_)
            {
                cameraLayerManager_.ShowAll();
            }
            else
            {
                cameraLayerManager_.HideAll();
            }
        }
    }
}
