/*
 * What a plugin does when the user signs in or out from any window: sign-in opens the licensing
 * login window for the plugin, sign-out drops the plugin's licence. Both go through the licensing
 * library, which decides; nothing here grants a licence.
 */
using AlneNex.Licensing;

namespace AlneNex.One.Commons.AppManagement
{
    public static class LicenceEssentialCommand
    {
        public static void LibrarySignIn(string pluginName)
        {
            LicenseChecker.Login(pluginName);
        }

        public static void LibrarySignOut(string pluginName)
        {
            LicenseChecker.Logout(pluginName);
        }
    }
}
