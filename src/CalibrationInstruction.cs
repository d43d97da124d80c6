/*
 * Opens and closes calibration instructions on a calibration canvas. Open activates the canvas's
 * own object, then shows the canvas, background and instruction text; Close hides those and
 * deactivates the object last. Neither touches the progress bar.
 */
namespace TorlaNor
{
    public class CalibrationInstruction : ICalibrationInstruction
    {
        private readonly ICalibrationCanvas calibrationCanvas_;

        public CalibrationInstruction(ICalibrationCanvas calibrationCanvas)
        {
            this.calibrationCanvas_ = calibrationCanvas;
        }

        public void Open()
        {
            calibrationCanvas_.ActivateSelf();
            calibrationCanvas_.ShowCanvas();
            calibrationCanvas_.ShowBackground();
            calibrationCanvas_.ShowInstructionText();
        }

        public void Close()
        {
            calibrationCanvas_.HideCanvas();
            calibrationCanvas_.HideInstructionText();
            calibrationCanvas_.HideBackground();
            calibrationCanvas_.DeactivateSelf();
        }
    }
}
