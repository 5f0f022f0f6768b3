/*
 * Turns a binding's validation error collection into a brush for the error that GetFirstWorstError
 * picks, so one error template can tint by severity. The parameter "border" selects a separate
 * color for Info.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace AlneNex.License.ErrorTemplate;

public class ErrorsToColorConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        ErrorObject? firstWorstError = null;
        if (value is ReadOnlyObservableCollection<ValidationError> errors)
        {
            firstWorstError = errors.GetFirstWorstError();
        }

        // A value that is not an error collection, a collection with no ErrorObject, and an
        // ErrorType with no case below all end in the null return.
        if (firstWorstError != null)
        {
            switch (firstWorstError.ErrorType)
            {
                case ErrorType.Error:
                    return new SolidColorBrush(Color.FromRgb(220, 0, 12));
                case ErrorType.Warning:
                    return new SolidColorBrush(Color.FromRgb(241, 199, 120));
                case ErrorType.Info:
                    // For Info, "border" gives blue (54,162,235), and any other parameter,
                    // including none, gives light grey (211,211,211).
                    if ((parameter as string) == "border")
                    {
                        return new SolidColorBrush(Color.FromRgb(54, 162, 235));
                    }
                    else
                    {
                        return new SolidColorBrush(Color.FromRgb(211, 211, 211));
                    }
            }
        }

        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }
}
