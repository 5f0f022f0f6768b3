/*
 * Identity of a licence: key or user credentials, an optional server id, plus validity and
 * emptiness checks.
 */
namespace AlneNex.Licensing.Contracts;


public interface ILicenseId
{
    string Key { get;}
    string User { get;}
    string Password { get; }
    
    long? ServerId { get; set; }
    void SetExternalLicenseId(object externalLicense);
    bool IsValid();
    bool IsEmpty();
}
