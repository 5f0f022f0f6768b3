/*
 * Converts a CurrentState value into a bool that is true when the state's integer value equals the
 * converter parameter, and converts a true back into the CurrentState that the parameter names.
 */
using System;
using System.Globalization;
using AlneNex.One.ReOrdering.Core.Models.Enums;
using AlneNex.One.ReOrdering.UI.Base;

namespace AlneNex.One.ReOrdering.UI.Converters
{
    public class BoolToIntConverter : BaseValueConverter<BoolToIntConverter>
    {
        public BoolToIntConverter()
            : base()
        { }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value is CurrentState)
                {
                    var state = (CurrentState)value;
                    // Parameter "2" matches only a state whose integer is 2; a null or non-numeric
                    // parameter throws, and the catch yields false.
                    if ((int)state == System.Convert.ToInt32(parameter.ToString()))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return false;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a checked button names a state: a radio button unchecked by its group leaves
            // the source as it is. A null or non-string parameter gives WholeModel.
            if (value is not true) return System.Windows.Data.Binding.DoNothing;
            var val = parameter                                     as string;
            if(val is not null)
            {
                return (CurrentState)System.Convert.ToInt32(val);
            }
            return CurrentState.WholeModel;
        }
    }
}
