/*
 * What an upload window works with: the session's Morta login and the client that talks to the
 * service for it. The session keeps one context, so a connection made once serves later uploads.
 */
using AlneNex.One.Morta.Model;
using AlneNex.One.Morta.Models;

namespace AlneNex.One.Morta.ViewModel
{
    public class UploadContext
    {
        private static UploadContext _current;

        public UploadContext(Login login)
        {
            Login = login;
            Client = new MortaUtil(login);
        }

        public static UploadContext Current => _current ??= new UploadContext(new Login());

        public Login Login { get; }

        public MortaUtil Client { get; }
    }
}
