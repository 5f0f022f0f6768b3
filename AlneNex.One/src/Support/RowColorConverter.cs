/*
 * Maps two bound values to a row code: 1 when both parse as true, 2 when only the second does, and
 * 3 otherwise; ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;

namespace Support
{
    internal class RowColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Values are parsed from their ToString, so a bool or the text "True" counts as
                // true. A null entry or fewer than two values throws, which is logged and yields
                // 3.
                var boolVal = bool.TryParse(values[0].ToString(), out var isAdded);
                var boolVal2 = bool.TryParse(values[1].ToString(), out var isRemoved);

                if (isAdded && isRemoved)
                {
                    return 1;
                }
                if (isRemoved)
                {
                    return 2;
                }
            }
            catch (Exception ex)
            {
                ICustomLogger logger = GeneralFunction.GetService<ICustomLogger>();
                logger.Fatal(ex);
            }

            return 3;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
