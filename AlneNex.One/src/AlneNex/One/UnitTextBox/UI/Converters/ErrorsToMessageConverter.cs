/*
 * Extracts the message of the first ErrorObject in a control's Validation.Errors for display.
 */
using AlneNex.One.QuickViews.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.UnitTextBox.UI.Converters
{
    public class ErrorsToMessageConverter : IValueConverter
    {
        /// <summary>
        /// Returns an empty string rather than null when there are no errors or the first
        /// ErrorContent is not an ErrorObject, so bound text shows nothing.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ErrorObject first = null;

            var validationErrors = value as ReadOnlyObservableCollection<ValidationError>;
            if (validationErrors is not null)
            {
                first = validationErrors.Select(e => e.ErrorContent).FirstOrDefault() as ErrorObject;
            }

            return first != null ? first.Message : "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
