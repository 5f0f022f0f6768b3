/*
 * Multi-binding converter that returns the first value AND NOT the second: (true, false) gives
 * true, while (true, true) and (false, either) give false.
 */
using System;
using AlneNex.One.ReOrdering.Core;
using System.Globalization;
using AlneNex.One.ReOrdering.UI.Base;

namespace AlneNex.One.ReOrdering.UI.Converters
{
    public class NotSecondThenAndRule : BaseMultiValueConverter<NotSecondThenAndRule>
    {
        public NotSecondThenAndRule()
            : base()
        { }

        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // If either value is not a bool, Binding.DoNothing is returned, so the target
                // keeps its current value instead of receiving false.
                object value = values[0];
                if (value is bool)
                {
                    bool f = (bool)value;
                    value = values[1];
                    if (value is bool)
                    {
                        bool c = (bool)value;
                        if (f && !c)
                        {
                            value = true;
                        }
                        else
                        {
                            value = false;
                        }
                    }
                    else
                    {
                        value = System.Windows.Data.Binding.DoNothing;
                    }
                }
                else
                {
                    value = System.Windows.Data.Binding.DoNothing;
                }
                return value;
            }
            catch (Exception e)
            {
                // Reached when the array is null or empty, or holds a bool first with no second
                // element; the error is logged and false is returned.
                ReOrderingManager.Logger.Error(e);
                return false;
            }
        }

        public override object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => null;
    }
}
