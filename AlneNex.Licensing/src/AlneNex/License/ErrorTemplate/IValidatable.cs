/*
 * Contract for objects that check property values and hold per-property errors, surfaced through
 * the standard data-error notification interface.
 */
using System.ComponentModel;

namespace AlneNex.License.ErrorTemplate;

/// <summary>
/// Summary for the <see cref="IValidatable"/> interface
/// </summary>
public interface IValidatable : INotifyDataErrorInfo
{
    bool Validate(string propertyName, object value);

    void AddError(string propertyName, object error);

    void ClearErrors(string propertyName);
}
