/*
 * Wraps a LicenseSpring licence behind ILicense and passes each query through to it. When no
 * licence is set, it returns neutral answers: zero days, not valid, not expired and not trial. The
 * wrapped object can be replaced after construction through SetExternalLicense.
 */
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.Internal;

internal class LicenseAdapter : ILicense
{

    private global::LicenseSpring.ILicense _license;


    public LicenseAdapter()
    {
    }

    public LicenseAdapter(global::LicenseSpring.ILicense? license)
    {
        SetExternalLicense(license);
    }

    public void SetExternalLicense(object externalLicense)
    {
        // A non-null argument that is not a LicenseSpring ILicense throws InvalidCastException.
        // Null passes through and leaves the adapter empty.
        _license = ((global::LicenseSpring.ILicense)(externalLicense));
    }

    public virtual object GetExternalLicense()
    {
        return _license;
    }

    public virtual int DaysRemaining()
    {
        if (_license is null)
        {
            return 0;
        }

        return _license.DaysRemaining();
    }

    public virtual bool IsValid()
    {
        if (_license is null)
        {
            return false;
        }

        return _license.IsValid();
    }

    public bool IsExpired()
    {
        if (_license is null)
        {
            return false;
        }

        return _license.IsExpired();
    }

    public bool IsTrial()
    {
        if (_license is null)
        {
            return false;
        }

        return _license.IsTrial();
    }
}
