/*
 * Closing a window from its own buttons and messages; TryCloseWindow ignores a window that is
 * already closing.
 */
using System;
using System.Windows;

namespace AlneNex.One.Commons.WindowControl
{
    public static class WindowCloseExtensions
    {
        public static void CloseWindow(this Window window)
        {
            window.Close();
        }

        public static void TryCloseWindow(this Window window)
        {
            try
            {
                window.Close();
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}
