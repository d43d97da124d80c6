namespace TorlaNor
{
    /// <summary>
    /// Writes recorded channel automation to files.
    /// </summary>
    public interface IAutomationExporter
    {
    }
}
