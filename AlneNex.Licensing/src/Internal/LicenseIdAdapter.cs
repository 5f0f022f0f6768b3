/*
 * Wraps a LicenseSpring licence ID behind ILicenseId. It exposes the ID's key, user, password and
 * checks, plus a ServerId kept only by the adapter.
 */
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.Internal;

internal class LicenseIdAdapter : ILicenseId
{
    private global::LicenseSpring.ILicenseID _licenseId;

    public LicenseIdAdapter(object? licenseId)
    {
        SetExternalLicenseId(licenseId);
    }

    /// <summary>
    /// Key, User and Password read straight from the wrapped ID, so with none set they throw
    /// NullReferenceException. IsEmpty and IsValid instead return false.
    /// </summary>
    public string Key
    {
        get
        {
            return _licenseId.Key;
        }
    }

    public string User
    {
        get
        {
            return _licenseId.User;
        }
    }

    public string Password
    {
        get
        {
            return _licenseId.Password;
        }
    }

    private long? _serverId;
    public long? ServerId
    {
        get => _serverId;
        set => _serverId = value;
    }

    public bool IsEmpty()
    {
        if (_licenseId is null)
        {
            return false;
        }

        return _licenseId.IsEmpty();
    }

    public bool IsValid()
    {
        if (_licenseId is null)
        {
            return false;
        }

        return _licenseId.IsValid();
    }

    public void SetExternalLicenseId(object? externalLicense)
    {
        // A non-null argument that is not a LicenseSpring ILicenseID throws InvalidCastException.
        // Null leaves the adapter empty.
        _licenseId = ((global::LicenseSpring.ILicenseID)(externalLicense));
    }
}
