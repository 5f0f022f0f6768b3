/*
 * Licensing entry point: online, offline and trial activation, login, logout, local checks and
 * offline request files.
 */
namespace AlneNex.Licensing.Contracts;

public interface ILicenseManager
{
    bool GetLicenseIsValid();
    void Initialize(string? userName = null);
    ILicense ActivateLicense(string password);
    ILicense ActivateOffline(string pathLicense);
    ILicense Login();
    void Logout();
    ILicense? GetLicense();
    ILicense ActivateTrial();
    /// <summary>
    /// Unlike the parameterless overload, this returns a licence identity, not a licence.
    /// </summary>
    ILicenseId ActivateTrial(Customer customer);
    object? GetExternalLicense();
    ILicense LocalCheck();
    void CreateRequestFileCommand(string password, string pathRequest);
}
