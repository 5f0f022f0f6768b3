/*
 * Describes a licence's validity, expiry, trial status, remaining days and wrapped external
 * object.
 */
namespace AlneNex.Licensing.Contracts;

public interface ILicense
{
    int DaysRemaining();
    bool IsValid();
    void SetExternalLicense(object externalLicense);
    object GetExternalLicense();
    bool IsExpired();
    bool IsTrial();
}
