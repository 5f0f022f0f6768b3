/*
 * Wraps a LicenseSpring.ILicense behind the contracts ILicense interface and forwards each query
 * to it. The wrapped license is given at construction or later through SetExternalLicense, and
 * GetExternalLicense hands back that same reference.
 */
using AlneNex.Licensing.Contracts;

namespace AlneNex.Licensing.Internal
{
    class LicenseAdapter : AlneNex.Licensing.Contracts.ILicense
    {
        #region Variables - Private
        private LicenseSpring.ILicense external_license;
        #endregion

        /// <summary>
        /// Leaves the wrapped license null, so every query returns its default until
        /// SetExternalLicense is called.
        /// </summary>
        public LicenseAdapter()
        {

        }
        public LicenseAdapter(LicenseSpring.ILicense externalLicense)
        {
            SetExternalLicense(externalLicense);
        }

        public void SetExternalLicense(object externalLicense)
        {
            // The cast throws InvalidCastException for any other type, while null passes through
            // and clears the wrapped license.
            this.external_license = (LicenseSpring.ILicense)externalLicense;
        }

        public virtual object GetExternalLicense()
        {
            return external_license;
        }

        public virtual int DaysRemaining()
        {
            // With no wrapped license this returns zero days, and IsValid, IsExpired and IsTrial
            // all return false.
            return (this.external_license != null ? external_license.DaysRemaining() : 0);
        }

        public virtual bool IsValid()
        {
            if (this.external_license == null) { return false; }
            return external_license.IsValid();
        }

        public bool IsExpired()
        {
            if (this.external_license == null) { return false; }
            return this.external_license.IsExpired();
        }

        public bool IsTrial()
        {
            if (this.external_license == null) { return false; }
            return this.external_license.IsTrial();
        }
    }
}
