/*
 * Builds a Visibility from a multi-binding: the first value, via ToIntSafe, is compared with the
 * parameter, and the later values must be bools, at least one false, for Visible.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using AlneNex.One.Commons;

namespace AlneNex.One.OneFilter.UI.Converters
{
    public class MultiValueVisibiltyConverter : DependencyObject, IMultiValueConverter
    {
        /// <summary>
        /// Registered with no metadata, so Inverse defaults to false.
        /// </summary>
        public static readonly DependencyProperty InverseProperty =
            DependencyProperty.Register(nameof(Inverse), typeof(bool), typeof(MultiValueVisibiltyConverter));

        public bool Inverse
        {
            get => (bool)GetValue(InverseProperty);
            set => SetValue(InverseProperty, value);
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (!Inverse)
                {
                    // With values [3, true, false] and parameter 3 this returns Visible; with [3,
                    // true, true] it is Collapsed.
                    return
                        values.First().ToIntSafe()
                                    .Equals(parameter.ToIntSafe())
                            ? AnyFalseAfterFirst(values) ? Visibility.Visible : Visibility.Collapsed
                            : Visibility.Collapsed;
                }

                // In inverse mode a match always collapses, and a mismatch shows only when some
                // later flag is false.
                return values.First().ToIntSafe().Equals(parameter.ToIntSafe())
                            ? Visibility.Collapsed
                            : AnyFalseAfterFirst(values) ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (Exception ex) { this.Error(ex); }

            return Visibility.Collapsed;
        }

        private static bool AnyFalseAfterFirst(object[] values)
        {
            // With one value nothing remains, so the result is false; a null or non-bool later
            // value throws, and Convert returns Collapsed.
            List<object> rest = values.ToList();
            rest.RemoveAt(0);
            return rest.Any(a => !(bool)a);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
