/*
 * Sign-out command for WPF bindings that is always executable. When run, it raises the static
 * SignOutEvent and then refreshes the sign-in message through Authorization.
 */
using System;
using System.Windows.Input;

namespace AlneNex.One.Commons.CommonEvents.SignOutEvent
{

    public class SignOutCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The event is static, so every command instance raises it to the same subscribers.
        /// </summary>
        public static event SignOutHandle SignOutEvent;

        public delegate void SignOutHandle();
        public bool CanExecute(object parameter)
        {
            return true;
        }


        public void Execute(object parameter)
        {
            SignOutEvent?.Invoke();
            AlneNex.One.Foundation.Utilities.Authorization.InitializeSignInMessage();
        }
    }
}
