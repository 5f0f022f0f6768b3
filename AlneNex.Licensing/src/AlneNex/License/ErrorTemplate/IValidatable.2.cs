/*
 * Contract for objects that validate property values and keep errors per property, building on
 * INotifyDataErrorInfo.
 */
using System.ComponentModel;

namespace AlneNex.License.ErrorTemplate;

public interface IValidatable : INotifyDataErrorInfo
{
    public bool Validate(string propertyName, object value);
    public void AddError(string propertyName, object error);
    public void ClearErrors(string propertyName);
}
