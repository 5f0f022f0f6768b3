/*
 * Reads the severity of the first ErrorObject in a control's Validation.Errors so bindings can
 * react to Error, Warning or Info.
 */
using AlneNex.One.QuickViews.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.UnitTextBox.UI.Converters
{
    public class ErrorsToErrorTypeConverter : IValueConverter
    {
        /// <summary>
        /// Returns the boxed ErrorType. It returns null when the input is not the errors
        /// collection, is empty, or its first ErrorContent is not an ErrorObject, so triggers
        /// comparing against a severity do not match.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ErrorObject first = null;

            var validationErrors = value as ReadOnlyObservableCollection<ValidationError>;
            if (validationErrors is not null)
            {
                first = validationErrors.Select(e => e.ErrorContent).FirstOrDefault() as ErrorObject;
            }
            if (first != null)
            {
                return first.ErrorType;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
