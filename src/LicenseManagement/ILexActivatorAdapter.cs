/*
 * Wraps LexActivator calls from the Cryptlex library behind an interface; genuineness checks and
 * activations return raw integer codes that callers must interpret themselves.
 */
using Cryptlex;

namespace TorlaNor.LicenseManagement
{
    public interface ILexActivatorAdapter
    {
        void SetLicenseKey(string licenseKey);

        void SetProductData(string productData);

        void SetProductId(string productId, LexActivator.PermissionFlags flags);

        int IsTrialGenuine();

        int IsLicenseGenuine();

        int ActivateTrial();

        int ActivateLicense();

        uint GetTrialExpiryDate();

        void Reset();
    }
}
