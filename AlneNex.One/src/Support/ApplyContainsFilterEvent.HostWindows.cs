/*
 * The rest of ApplyContainsFilterEvent: the handling of the windows the host opens while the values
 * are written (written from the interceptor the constructor makes).
 */
using System;
using AlneNex.One.UIBehaviours.Win32;

namespace Support;

internal partial class ApplyContainsFilterEvent
{
    private const uint WindowClose = 0x0010;

    /// <summary>
    /// A window the host opens while the values are written is closed; the failures it tells of
    /// reach the failure preprocessor.
    /// </summary>
    private static void ProcessWindow(IntPtr hwnd) => hwnd.SendMessage(WindowClose, 0, 0);
}
