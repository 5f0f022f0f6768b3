/*
 * Wraps a LicenseSpring ILicenseID behind the ILicenseId contract and forwards the credentials and
 * the checks to it. ServerId is stored here and is not read from the wrapped ID.
 */
using AlneNex.Licensing.Contracts;
using LicenseSpring;

namespace AlneNex.Licensing.Internal
{
    class LicenseIdAdapter : ILicenseId
    {
        private ILicenseID external_license_id;
        private long? serverid;

        public LicenseIdAdapter(object externalLicense)
        {
            SetExternalLicenseId(externalLicense);
        }

        /// <summary>
        /// Key, User and Password read the wrapped ID directly, so an ID must be set before they
        /// are read.
        /// </summary>
        public string Key => external_license_id.Key;
        public string User => external_license_id.User;
        public string Password => external_license_id.Password;

        public long? ServerId { get => serverid; set => serverid = value; }

        public bool IsEmpty()
        {
            // Without a wrapped ID, both IsEmpty and IsValid return false.
            if (this.external_license_id == null) { return false; }
            return this.external_license_id.IsEmpty();
        }

        public bool IsValid()
        {
            if (this.external_license_id == null) { return false; }
            return this.external_license_id.IsValid();
        }

        public void SetExternalLicenseId(object externalLicense)
        {
            // Throws InvalidCastException if the object is not an ILicenseID.
            this.external_license_id = (ILicenseID)externalLicense;
        }
    }
}
