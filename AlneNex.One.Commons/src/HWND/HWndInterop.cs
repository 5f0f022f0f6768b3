/*
 * Win32 window ownership for WPF windows shown from the host: a modeless add-in window is owned by
 * the host's main window, so it stays above it and closes with it.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;

namespace AlneNex.One.Commons.HWND
{
    public static class HWndInterop
    {
        public static void SetAsParent(Window window, IntPtr parentHandle)
        {
            new WindowInteropHelper(window).Owner = parentHandle;
        }
    }

    public static class HWndHandlerProvider
    {
        /// <summary>
        /// The host's main window (the add-in runs in the host's process).
        /// </summary>
        public static IntPtr GetHandle()
        {
            return Process.GetCurrentProcess().MainWindowHandle;
        }
    }
}
