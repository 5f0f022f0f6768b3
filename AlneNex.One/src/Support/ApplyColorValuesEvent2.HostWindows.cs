/*
 * The rest of ApplyColorValuesEvent2: the handling of the windows the host opens while the colours
 * are applied, and the transaction names' text.
 */
using System;
using AlneNex.One.UIBehaviours.Win32;

namespace Support
{
    internal partial class ApplyColorValuesEvent2
    {
        private const uint WindowClose = 0x0010;

        /// <summary>
        /// A window the host opens while the colours are applied is closed; the failures it tells
        /// of reach the failure preprocessor.
        /// </summary>
        private static void ProcessWindow(IntPtr hwnd)
        {
            hwnd.SendMessage(WindowClose, 0, 0);
        }
    }

    internal static class LanguageTextExtensions
    {
        /// <summary>
        /// The text in the user's language; no translations are held, so the text as written.
        /// </summary>
        internal static string LDValue(this string text, object source) => text;
    }
}
