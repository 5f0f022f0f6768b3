/*
 * Closing a window from its own buttons and messages (TryCloseWindow ignores a window that is
 * already closing), and centring a window over a host window given by its handle.
 */
using System;
using System.Windows;
using System.Windows.Interop;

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

        public static void CenterOwnerWindow(this Window window, IntPtr ownerHandle)
        {
            new WindowInteropHelper(window).Owner = ownerHandle;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }
    }
}
