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

    ILicenseId ActivateTrial(Customer customer);

    object? GetExternalLicense();

    ILicense LocalCheck();

    void CreateRequestFileCommand(string password, string pathRequest);
}
