/*
 * Implements ILoggerService with a single visible effect: Error shows a modal message box titled
 * "Error" that holds the exception's full ToString() text, stack trace included. Enter, Exit and
 * Info do nothing. The caller attributes let the compiler fill in the file path and member name at
 * each call site.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;

namespace AlneNex.Licensing.UI.Services
{
    public class LoggerService: ILoggerService
    {
        public void Enter([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
        }

        public void Exit([CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
        }

        public void Error(Exception ex, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "")
        {
            MessageBoxResult result = MessageBox.Show(ex.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void Info(string message, [CallerFilePath] string sourceFilePath = "",[CallerMemberName] string memberName = "")
        {
        }
        
    }
}
