/*
 * Creates the four services license handling needs: licensor, scenes, activation adapter, screens.
 */
namespace TorlaNor.LicenseManagement
{
    public interface IFactory
    {
        ILicensor CreateLicensor();

        ISceneManager CreateSceneManager();

        ILexActivatorAdapter CreateLexActivatorAdapter();

        IScreenManager CreateScreenManager();
    }
}
