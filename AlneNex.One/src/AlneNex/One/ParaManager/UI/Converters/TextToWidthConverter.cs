/*
 * Sizes a grid column to fit a text value measured in 11-point Raleway, and returns the width as a
 * pixel GridLength.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class TextToWidthConverter : IValueConverter
		{

        public TextToWidthConverter()
			{
        	}


        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
            // A null value keeps this default of 100 pixels.
            int width= 100;

            if (value != null)
				{
                // The measured size is passed by reference into FindMaxWidth, whose integer result
                // becomes the column width.
                using (System.Drawing.Font measureFont = new System.Drawing.Font("RalewayRegular", 11))
                    {
                    System.Drawing.Size Measurement = TextMeasure.MeasureString(value.ToString(), measureFont);
                    width = TextMeasure.FindMaxWidth(ref Measurement);
                    }
				}

			return new GridLength(width);

			}

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
            return value;
            }
        }
    }
