namespace TorlaNor
{
    /// <summary>
    /// Opens and closes the calibration instructions.
    /// </summary>
    public interface ICalibrationInstruction
    {
        void Open();
        void Close();
    }
}
