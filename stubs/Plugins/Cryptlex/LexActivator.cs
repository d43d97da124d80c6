// Stand-in for Cryptlex's LexActivator client (the licence server's client library). It always
// refuses: there is no licence and no trial, and activation fails. Nothing (no key, product data,
// setting or call order) makes it answer otherwise. Own code, written from the project's callers.

namespace Cryptlex
{
    /// <summary>
    /// The status checks answer a refusal that is none of the named statuses (no licence, no
    /// trial); the activations answer that refusal too. Nothing is stored, so Reset has nothing to
    /// clear.
    /// </summary>
    public static class LexActivator
    {
        public enum PermissionFlags
        {
            LA_USER = 1,
        }

        public const int LA_OK = 0;
        public const int LA_EXPIRED = 2;
        public const int LA_SUSPENDED = 3;
        public const int LA_GRACE_PERIOD_OVER = 4;
        public const int LA_TRIAL_EXPIRED = 5;

        /// <summary>The one answer of every check and activation: refused.</summary>
        private const int LA_FAIL = 1;

        public static void SetProductData(string productData)
        {
        }

        public static void SetProductId(string productId, PermissionFlags flags)
        {
        }

        public static void SetLicenseKey(string licenseKey)
        {
        }

        public static int ActivateLicense()
        {
            return LA_FAIL;
        }

        public static int ActivateTrial()
        {
            return LA_FAIL;
        }

        public static int IsLicenseGenuine()
        {
            return LA_FAIL;
        }

        public static int IsTrialGenuine()
        {
            return LA_FAIL;
        }

        /// <summary>No trial, so no expiry: 0.</summary>
        public static uint GetTrialExpiryDate()
        {
            return 0;
        }

        public static void Reset()
        {
        }
    }
}
