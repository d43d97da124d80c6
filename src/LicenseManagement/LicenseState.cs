/*
 * Four license states; the default value is Inactive, the zero member.
 */
namespace TorlaNor.LicenseManagement
{
    public enum LicenseState
    {
        Inactive,
        Active,
        TrialActive,
        TrialExpired
    }
}
