// Stand-in for the LicenseSpring licensing SDK (licence server): the licence and licence-id types
// that the licensing library reads. No licence object is ever handed out by this stand-in.
namespace LicenseSpring
{
    public interface ILicense
    {
        bool IsValid();
        bool IsTrial();
        bool IsExpired();
        int DaysRemaining();
    }

    public interface ILicenseID
    {
        string Key { get; }
        string User { get; }
        string Password { get; }
        bool IsEmpty();
        bool IsValid();
    }

    /// <summary>Identifies a licence by key or by user and password.</summary>
    public class LicenseID : ILicenseID
    {
        public string Key { get; private set; } = string.Empty;
        public string User { get; private set; } = string.Empty;
        public string Password { get; private set; } = string.Empty;

        public static LicenseID FromUser(string user, string password) =>
            new LicenseID { User = user ?? string.Empty, Password = password ?? string.Empty };

        public bool IsEmpty() => string.IsNullOrEmpty(Key) && string.IsNullOrEmpty(User);

        public bool IsValid() => !string.IsNullOrEmpty(Key) || (!string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password));
    }

    /// <summary>The customer a trial is requested for.</summary>
    public class Customer
    {
        public Customer(string email) { Email = email; }

        public string Email { get; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Phone { get; set; }
    }
}
