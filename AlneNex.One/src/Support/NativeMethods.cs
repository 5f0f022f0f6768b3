/*
 * Win32 imports for bringing a window to the foreground and synthesising key presses, plus the
 * current process's main window handle to pass to them.
 */
#region Namespaces

using System.Diagnostics;
using System.Runtime.InteropServices;

#endregion

namespace Support
{
    internal static class NativeMethods
    {

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        internal static extern bool SetForegroundWindow(nint hWnd);
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        internal static extern void KeybdEvent(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);
        #region Properties

        /// <summary>
        /// A new Process object is fetched on each read. The handle is zero when the process has no
        /// main window.
        /// </summary>
        internal static nint MainWindowHandle => Process.GetCurrentProcess().MainWindowHandle;
        #endregion
    }
}
