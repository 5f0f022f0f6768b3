/*
 * Exposes the ErrorType of the error that GetFirstWorstError picks from a binding's validation
 * errors, so templates can trigger on severity.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.License.ErrorTemplate;

public class ErrorsToErrorTypeConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        ErrorObject? firstWorstError = null;
        if (value is ReadOnlyObservableCollection<ValidationError> errors)
        {
            firstWorstError = errors.GetFirstWorstError();
        }

        // Returns the boxed enum value, or null when the value is not an error collection or holds
        // no ErrorObject.
        return (firstWorstError == null) ? null : firstWorstError.ErrorType;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return System.Windows.Data.Binding.DoNothing;
    }
}
