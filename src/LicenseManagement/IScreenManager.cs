/*
 * Single operation that applies the screen resolution and returns nothing.
 */
namespace TorlaNor.LicenseManagement
{
    public interface IScreenManager
    {
        void SetSpatConVrResolution();
    }
}
