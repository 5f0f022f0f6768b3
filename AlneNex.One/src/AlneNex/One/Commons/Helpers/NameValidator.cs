/*
 * Extension method that reports whether a name contains any of a fixed set of characters and can
 * show a localized warning when it does.
 */
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.LanguageDictionary;

namespace AlneNex.One.Commons.Helpers
{
    /// <summary>
    /// Shared helper to validate asset names
    /// </summary>
    public static class NameValidator
    {
        /// <summary>
        /// Check if name contains invalid characters
        /// </summary>
        /// <param name="inputValue">Input value to check</param>
        public static bool IsContainsInvalidChar(this string inputValue, bool showErrorMessage = false, System.Windows.Window parentWindow = null)
        {
            var invalidCharacter = false;
            // Because this is a verbatim string, the backslash is a literal character; the set
            // holds 13 characters.
            string invalidChars = @"\:{}[]|;<>?`~";

            for (int i = 0; i < invalidChars.Length; i++)
            {
                //we iterate all invalid chars comparing with the inputValue if any matches o continue it loop.
                char c = invalidChars[i];
                // The loop stops at the first hit, so "Level:2" matches ":" and returns true.
                // inputValue must not be null, because Contains is called on it.
                if (inputValue.Contains(c.ToString()))
                {
                    invalidCharacter = true;
                    break;
                }
            }

            // The warning appears only when a bad character is found and showErrorMessage is true;
            // the result is returned either way.
            if (invalidCharacter & showErrorMessage)
            {
                ShowMessage.Show(LangDictCommon.MsgContainSpecialCharacters, MessageBoxButtons.OKCancel);
            }
            return invalidCharacter;
        }

    }
}
