namespace TorlaNor
{
    /// <summary>
    /// The calibration screen: its canvas, background, instruction text and progress bar.
    /// </summary>
    public interface ICalibrationCanvas
    {
        void ShowCanvas();
        void HideCanvas();
        void ShowInstructionText();
        void HideInstructionText();
        void ShowProgressBar();
        void HideProgressBar();
        void ShowBackground();
        void HideBackground();
        /// <summary>
        /// Progress runs from 0 to 1.
        /// </summary>
        void UpdateProgressBar(float progress);
        void ActivateSelf();
        void DeactivateSelf();
    }
}
