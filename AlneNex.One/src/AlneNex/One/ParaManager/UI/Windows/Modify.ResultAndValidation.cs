/*
 * The rest of the rename dialog: its result, which OK sets when a prefix, suffix or find text was
 * given. Written from its OK handler and the callers that read ShowDialog's result.
 */
namespace AlneNex.One.ParaManager.UI.Windows
{
    public partial class Modify
    {
        private bool Flag
        {
            set
            {
                if (value)
                {
                    DialogResult = true;
                }
            }
        }
    }

    /// <summary>The characters Revit does not allow in a parameter name.</summary>
    internal static class ParamNameValidation
    {
        private const string InvalidCharacters = "\\:{}[]|;<>?`~";

        internal static bool IsNotInValidParamName(string text) => text != null && text.IndexOfAny(InvalidCharacters.ToCharArray()) >= 0;
    }

    /// <summary>
    /// The check the parameter grids run on typed text: true (the text is blocked) when it holds a
    /// character Revit does not allow in a parameter name.
    /// </summary>
    internal static class UIHandler
    {
        internal static bool ValidateNumericInput(string text, bool writeLogToFile, System.Windows.Window window = null) =>
            ParamNameValidation.IsNotInValidParamName(text);
    }
}
