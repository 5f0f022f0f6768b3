/*
 * Contract for a license identity: key, user and password, a settable server id, and validity
 * checks.
 */
namespace AlneNex.Licensing.Contracts;

public interface ILicenseId
{
    string Key { get; }
    string User { get; }
    string Password { get; }
    long? ServerId { get; set; }

    void SetExternalLicenseId(object externalLicense);
    bool IsValid();
    bool IsEmpty();
}
