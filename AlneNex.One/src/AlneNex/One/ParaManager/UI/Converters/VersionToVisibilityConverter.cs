/*
 * Always returns Visible, ignoring the bound value, parameter and culture, so any element bound
 * through it is shown in every case; converting back leaves the source untouched.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using AlneNex.One.ParaManager.UI.Converters.BaseValueConverter;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class VersionToVisibilityConverter : BaseValueConverter<VersionToVisibilityConverter>
		{
		
		public VersionToVisibilityConverter() : base()
		{

		}

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
			return Visibility.Visible;
			}

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
            return Binding.DoNothing;
            }
        }
    }
