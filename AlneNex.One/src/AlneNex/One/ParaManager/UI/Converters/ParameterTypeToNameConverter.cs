/*
 * Pass-through converter: Convert hands the bound object to the target unchanged, ignoring the
 * parameter and culture, and converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;

using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models.Enums;
using AlneNex.One.ParaManager.UI.Converters.BaseValueConverter;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class ParameterTypeToNameConverter : BaseValueConverter<ParameterTypeToNameConverter>
		{

		public ParameterTypeToNameConverter() : base ()
            {
            }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
			return value;
			}

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
            // A two-way binding that writes back through this converter raises
            // NotSupportedException.
            throw new NotSupportedException();
            }
        }
    }
