/*
 * Single operation that loads the main scene and returns nothing.
 */
namespace TorlaNor.LicenseManagement
{
    public interface ISceneManager
    {
        void LoadMainScene();
    }
}
