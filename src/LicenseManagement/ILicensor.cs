/*
 * Activates a license key or trial and checks status, each returning Response.
 */
namespace TorlaNor.LicenseManagement
{
    public interface ILicensor
    {
        Response Activate(string licenseKey);

        Response ActivateTrial();

        Response CheckActivationStatus();

        void Reset();
    }
}
