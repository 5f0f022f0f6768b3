/*
 * Chooses black or white text for a background Color based on its weighted brightness. Any
 * non-Color value keeps the default Color, whose channels are all 0, and so gets white.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Converters
{
    public class ForegroundInverseBackgroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color backgroundColor = new Color();

            if (value is Color color)
            {
                backgroundColor = color;
            }

            // https://stackoverflow.com/questions/1855884/determine-font-color-based-on-background-color
            if (((backgroundColor.R * 0.299) + (backgroundColor.G * 0.587) + (backgroundColor.B * 0.114)) > 186)
            {
                return "#000000";
            }
            else
            {
                return " #FFFFFF";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
