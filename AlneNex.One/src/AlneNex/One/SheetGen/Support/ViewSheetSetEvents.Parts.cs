/*
 * The rest of the three sheet set events: the callback their window interceptor gets, which
 * closes a dialog Revit opens while the set is saved.
 */
using System;
using AlneNex.One.UIBehaviours.Win32;

namespace Support
{
    internal static class ViewSheetSetDialogs
    {
        private const uint WmClose = 0x0010;

        public static void Close(IntPtr window)
        {
            _ = window.SendMessage(WmClose, 0, 0);
        }
    }

    internal partial class CreateViewSheetSetEvent
    {
        private static void CloseWindow(IntPtr window) => ViewSheetSetDialogs.Close(window);
    }

    internal partial class UpdateViewSheetSetEvent
    {
        private static void CloseWindow(IntPtr window) => ViewSheetSetDialogs.Close(window);
    }

    internal partial class AddToViewSheetSetEvent
    {
        private static void CloseWindow(IntPtr window) => ViewSheetSetDialogs.Close(window);
    }
}
