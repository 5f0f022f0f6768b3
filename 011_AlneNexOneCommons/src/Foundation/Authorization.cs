/*
 * After a sign-in or sign-out, every open window refreshes what it shows of the licence (title,
 * account and unlock buttons) through SignInMessageChanged.
 */
using System;

namespace AlneNex.One.Foundation.Utilities
{
    public static class Authorization
    {
        public static event Action SignInMessageChanged;

        public static void InitializeSignInMessage()
        {
            SignInMessageChanged?.Invoke();
        }
    }
}
