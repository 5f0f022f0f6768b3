/*
 * The severity of a validation message: the error converters colour and name it, and a Critical
 * one counts as a critical error for the view model.
 */
namespace AlneNex.One.UnitTextBox.UI.Validation
{
    public enum ErrorType
    {
        Error,
        Warning,
        Info,
        Critical
    }
}
