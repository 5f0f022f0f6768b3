/*
 * Immutable outcome of validating a text box edit: validity, whether the value changed, whether to
 * restore the original value, and the editing box.
 */
using AlneNex.One.Commons.Models;
using ModelBase=AlneNex.One.Commons.Models.ModelBase;
using System.Windows.Controls;

namespace Support;

internal readonly struct EditValidationResult
{
    public EditValidationResult(bool isValid, bool hasChanges, bool shouldRevert, string originalValue, TextBox editingElement)
    {
        IsValid = isValid;
        HasChanges = hasChanges;
        ShouldRevert = shouldRevert;
        OriginalValue = originalValue;
        EditingElement = editingElement;
    }

    public bool IsValid { get; }
    public bool HasChanges { get; }
    public bool ShouldRevert { get; }
    public string OriginalValue { get; }
    public TextBox EditingElement { get; }

    /// <summary>
    /// An edit is committed when it is valid or when it must be reverted, so only an invalid edit
    /// that isn't reverted stays uncommitted.
    /// </summary>
    public bool ShouldCommit => IsValid || ShouldRevert;
}
