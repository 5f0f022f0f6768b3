/*
 * After a sign-in or sign-out, every open window refreshes what it shows of the licence (title,
 * account and unlock buttons).
 */
using AlneNex.One.Commons.WindowControl;

namespace AlneNex.One.Foundation.Utilities
{
    public static class Authorization
    {
        public static void InitializeSignInMessage()
        {
            AlneNexWindow.InvokeLicenseStatusUpdater();
        }
    }
}
