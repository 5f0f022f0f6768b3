using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace AlneNex.Licensing.UI.Services
{
    /// <summary>
    /// Provides centralized logging entry points.
    /// Errors are reported to the user in a message box.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        public LoggerService()
        {
        }
        /// <summary>
        /// Called on entry of a method or function.
        /// </summary>
        /// <param name="memberName">Automatically captures the calling method's name. Can be overridden but generally not needed as it's handled by the compiler.</param>
        /// <param name="sourceFilePath">Automatically captures the full path of the source file from which the method was called.</param>

        public void Enter([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
        }

        /// <summary>
        /// Called on exit of a method or function.
        /// </summary>
        /// <param name="memberName">Automatically captures the calling method's name. Can be overridden but generally not needed as it's handled by the compiler.</param>
        /// <param name="sourceFilePath">Automatically captures the full path of the source file from which the method was called.</param>

        public void Exit([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
        }

        /// <summary>
        /// Reports errors and exceptions to the user.
        /// </summary>
        /// <param name="ex">The exception that has occurred.</param>
        /// <param name="memberName">Automatically captures the calling method's name. Can be overridden but generally not needed as it's handled by the compiler.</param>
        /// <param name="sourceFilePath">Automatically captures the full path of the source file from which the method was called.</param>

        public void Error(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            MessageBoxResult Result = MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Receives general information messages.
        /// </summary>
        /// <param name="message">The message to be logged.</param>
        /// <param name="memberName">Automatically captures the calling method's name. Can be overridden but generally not needed as it's handled by the compiler.</param>
        /// <param name="sourceFilePath">Automatically captures the full path of the source file from which the method was called.</param>

        public void Info(string message, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
        }
    }
}
