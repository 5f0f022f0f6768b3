/*
 * Turns a control's Validation.Errors collection into a brush coloured by the severity of its
 * first ErrorObject. The converter parameter selects a border variant for info.
 */
using AlneNex.One.QuickViews.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace AlneNex.One.UnitTextBox.UI.Converters
{
    public class ErrorsToColorConverter : IValueConverter
    {
        /// <summary>
        /// Only the first error counts. A value that is not the errors collection, an empty
        /// collection, or a first ErrorContent that is not an ErrorObject gives null. Error gives
        /// red and Warning a light amber. Info gives light grey, or transparent when the parameter
        /// is the string border. Any other severity gives null, and each call allocates a new
        /// brush.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ErrorObject first = null;
            var validationErrors = value as ReadOnlyObservableCollection<ValidationError>;
            if (validationErrors is not null)
            {
                first = validationErrors.Select(e => e.ErrorContent).FirstOrDefault() as ErrorObject;
            }
            if (first is not null)
            {
                switch (first.ErrorType)
                {
                    case ErrorType.Error:
                        return new SolidColorBrush(Color.FromRgb(220, 000, 012));
                    case ErrorType.Warning:
                        return new SolidColorBrush(Color.FromRgb(241, 199, 120));
                    case ErrorType.Info:
                        return parameter as string == "border" ?
                            new SolidColorBrush(Colors.Transparent) :
                            new SolidColorBrush(Color.FromRgb(211, 211, 211));
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
