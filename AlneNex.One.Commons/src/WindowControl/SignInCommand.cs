/*
 * Sign-in command for WPF bindings that is always executable. When run, it raises the static
 * SignInEvent and then rebuilds the sign-in message through Authorization.
 */
using System;
using System.Windows.Input;

namespace AlneNex.One.Commons.CommonEvents.SignInEvent
{

    public class SignInCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public static event SignInHandle SignInEvent;

        public delegate void SignInHandle();

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Subscribers run first, so the refreshed message reflects whatever they changed.
            SignInEvent?.Invoke();
            AlneNex.One.Foundation.Utilities.Authorization.InitializeSignInMessage();
        }
    }
}
