/*
 * Paints a red brush when the bound value is null; for any other value the target keeps whatever
 * it already holds.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class NullToColorConverter : BaseValueConverter.BaseValueConverter<NullToColorConverter>
		{
		public NullToColorConverter() : base()
		{

		}

		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
            if (value == null)
				{
				return new SolidColorBrush((Color)ColorConverter.ConvertFromString("Red"));
				}


            // Binding.DoNothing leaves the target unchanged, so an earlier red brush stays until
            // something else replaces it.
            return Binding.DoNothing;
            }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
            return Binding.DoNothing;
            }
        }
    }
