namespace TorlaNor.LicenseManagement
{
    /// <summary>
    /// Creates the services used by license management.
    /// </summary>
    public interface IFactory
    {
        /// <summary>
        /// Lower-case name; callers must use it exactly as written.
        /// </summary>
        ILicensor createLicensor();

        ISceneManager CreateSceneManager();

        ILexActivatorAdapter CreateLexActivatorAdapter();

        IScreenManager CreateScreenManager();
    }
}
