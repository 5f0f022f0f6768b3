/*
 * Brings a tool's modeless window to the front (written from the commands that show their window
 * once and on later runs only bring it back).
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace AlneNex.One.Utility.Other
{
    public static class WindowHandler
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Gives the window that was just shown the focus.
        /// </summary>
        public static void AssignHandleWindowAndFocus(Window window)
        {
            if (window == null) return;
            window.Activate();
            window.Focus();
        }

        /// <summary>
        /// Shows the window again: a hidden one is shown, a minimized one restored, then it is
        /// activated.
        /// </summary>
        public static void ShowForm(Window window)
        {
            if (window == null) return;
            if (!window.IsVisible)
                window.Show();
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            AssignHandleWindowAndFocus(window);
        }

        /// <summary>
        /// Brings the window with the given handle to the foreground.
        /// </summary>
        public static void ActivateWindow(IntPtr handle)
        {
            if (handle != IntPtr.Zero)
                SetForegroundWindow(handle);
        }
    }
}
