namespace TorlaNor.LicenseManagement
{
    /// <summary>
    /// Dialog behaviours of a dialog proxy or and other classes/services specific to unity
    /// layer.
    /// </summary>
    public interface IDialogBehaviour
    {
        /// <summary>
        /// Write-only text shown by the license dialog.
        /// </summary>
        string TrialButtonText { set;}
        string InfoMessage { set;}
        /// <summary>
        /// License state that the dialog currently shows.
        /// </summary>
        LicenseState CurrentLicenseState { get; set;}
    }
}
