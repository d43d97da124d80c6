/*
 * Wraps a LexActivator adapter to activate licenses and trials and to report status as Response
 * objects, each carrying a LicenseState and a user-facing message. The constructor sets product
 * data and product ID with user-level permission before any other adapter call. Each public
 * operation catches LexActivatorException. Codes 48 and 54 map to fixed messages, and any other
 * code maps to "Error: " plus the exception text. Every failure path returns Inactive. Status
 * checking tries the full license first and looks at the trial only when the license result is
 * none of the four cases it handles.
 */
using System;
using Cryptlex;

namespace TorlaNor.LicenseManagement
{
    public class Licensor : ILicensor
    {
        private readonly ILexActivatorAdapter lexActivatorAdapter_;

        /// <summary>
        /// Exception codes that get their own messages; any other code falls to the generic error
        /// text.
        /// </summary>
        private const int INTERNET_CONNECTION_UNAVAILABLE_ERROR_CODE = 48;
        private const int INVALID_LICENSE_KEY_ERROR_CODE = 54;

        private const string INTERNET_CONNECTION_UNAVAILABLE_MSG = "An internet connection is required to validate your license. Please check your connection.";
        private const string INVALID_LICENSE_KEY_MSG = "Invalid license key! Please check your entry again.";
        private const string TRIAL_EXPIRED_MSG = "Your trial period has expired.";
        private const string LICENSE_ACTIVE_MSG = "License active.";
        private const string LICENSE_EXPIRED_MSG = "License expired.";
        private const string LICENSE_SUSPENDED_MSG = "License suspended.";
        private const string INVALID_TRAIL_LICENSE_MSG = "Invalid trail license!";
        private const string INVALID_LICENSE_MSG = "Invalid license!";

        private const string PRODUCT_DATA = "YOUR_PRODUCT_DATA";
        private const string PRODUCT_ID = "YOUR_PRODUCT_ID";

        /// <summary>
        /// Divisor for turning the remaining trial seconds into whole days.
        /// </summary>
        private const long SECONDS_PER_DAY = 86400;

        public Licensor(IFactory factory)
        {
            lexActivatorAdapter_ = factory.CreateLexActivatorAdapter();
            lexActivatorAdapter_.SetProductData(PRODUCT_DATA);
            lexActivatorAdapter_.SetProductId(PRODUCT_ID, LexActivator.PermissionFlags.LA_USER);
        }

        public Response Activate(string licenseKey)
        {
            try
            {
                // The key must be set on the adapter before activation. A non-OK result code gets
                // only the generic invalid-license message; specific reasons arrive through the
                // exception handler.
                lexActivatorAdapter_.SetLicenseKey(licenseKey);
                var result = lexActivatorAdapter_.ActivateLicense();

                if (result != LexActivator.LA_OK)
                {
                    return new Response(LicenseState.Inactive, INVALID_LICENSE_MSG);
                }
                return new Response(LicenseState.Active, string.Empty);
            }
            catch (LexActivatorException e)
            {
                switch (e.Code)
                {
                    case INTERNET_CONNECTION_UNAVAILABLE_ERROR_CODE:
                        return new Response(LicenseState.Inactive, INTERNET_CONNECTION_UNAVAILABLE_MSG);
                    case INVALID_LICENSE_KEY_ERROR_CODE:
                        return new Response(LicenseState.Inactive, INVALID_LICENSE_KEY_MSG);
                    default:
                        return new Response(LicenseState.Inactive, "Error: " + e);
                }
            }
        }

        public Response ActivateTrial()
        {
            try
            {
                // Trial activation uses no key, only the product configured in the constructor.
                var result = lexActivatorAdapter_.ActivateTrial();

                if (result != LexActivator.LA_OK)
                {
                    return new Response(LicenseState.Inactive, INVALID_TRAIL_LICENSE_MSG);
                }
                return new Response(LicenseState.TrialActive, string.Empty);
            }
            catch (LexActivatorException e)
            {
                switch (e.Code)
                {
                    case INTERNET_CONNECTION_UNAVAILABLE_ERROR_CODE:
                        return new Response(LicenseState.Inactive, INTERNET_CONNECTION_UNAVAILABLE_MSG);
                    case INVALID_LICENSE_KEY_ERROR_CODE:
                        return new Response(LicenseState.Inactive, INVALID_LICENSE_KEY_MSG);
                    default:
                        return new Response(LicenseState.Inactive, "Error: " + e);
                }
            }
        }

        public Response CheckActivationStatus()
        {
            try
            {
                // An expired grace period is reported as Inactive with the internet-connection
                // message. Any result not listed here falls through to the trial check below.
                switch (lexActivatorAdapter_.IsLicenseGenuine())
                {
                    case LexActivator.LA_OK:
                        return new Response(LicenseState.Active, LICENSE_ACTIVE_MSG);
                    case LexActivator.LA_GRACE_PERIOD_OVER:
                        return new Response(LicenseState.Inactive, INTERNET_CONNECTION_UNAVAILABLE_MSG);
                    case LexActivator.LA_EXPIRED:
                        return new Response(LicenseState.Inactive, LICENSE_EXPIRED_MSG);
                    case LexActivator.LA_SUSPENDED:
                        return new Response(LicenseState.Inactive, LICENSE_SUSPENDED_MSG);
                }

                switch (lexActivatorAdapter_.IsTrialGenuine())
                {
                    case LexActivator.LA_OK:

                        // The expiry value is subtracted from current Unix seconds. Integer
                        // division truncates: 250560 s left gives 2 days, not 2.9. The difference
                        // must not fall a whole day or more below zero, because Convert.ToUInt32
                        // then throws OverflowException, and the catch here handles only
                        // LexActivatorException.
                        var expiryDate = lexActivatorAdapter_.GetTrialExpiryDate();
                        var currentDate = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                        var remainingDays = Convert.ToUInt32((expiryDate - currentDate) / SECONDS_PER_DAY);

                        return new Response(LicenseState.TrialActive, string.Empty, remainingDays);

                    case LexActivator.LA_TRIAL_EXPIRED:
                        return new Response(LicenseState.TrialExpired, TRIAL_EXPIRED_MSG);

                    // Any other trial status, such as no trial started, yields Inactive with an
                    // empty message.
                    default:
                        return new Response(LicenseState.Inactive, string.Empty);
                }
            }
            catch (LexActivatorException e)
            {
                switch (e.Code)
                {
                    case INTERNET_CONNECTION_UNAVAILABLE_ERROR_CODE:
                        return new Response(LicenseState.Inactive, INTERNET_CONNECTION_UNAVAILABLE_MSG);
                    case INVALID_LICENSE_KEY_ERROR_CODE:
                        return new Response(LicenseState.Inactive, INVALID_LICENSE_KEY_MSG);
                    default:
                        return new Response(LicenseState.Inactive, "Error: " + e);
                }
            }
        }

        public void Reset()
        {
            lexActivatorAdapter_.Reset();
        }
    }
}
