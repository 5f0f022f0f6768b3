/*
 * Extends INotifyDataErrorInfo with methods that validate a property value and add or clear that
 * property's errors.
 */
using System.ComponentModel;

namespace AlneNex.One.Commons.ViewModel
{
    public interface IValidatable : INotifyDataErrorInfo
    {
        bool Validate(string propertyName, object value);

        void AddError(string propertyName, object error);

        void ClearErrors(string propertyName);
    }
}
