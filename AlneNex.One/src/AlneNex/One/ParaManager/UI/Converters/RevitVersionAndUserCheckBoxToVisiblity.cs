/*
 * Multi-binding converter that shows an element only when two boolean inputs are both true:
 * values[0], a version match, and values[1], a configured-series flag.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using AlneNex.One.ParaManager.UI.Converters.BaseValueConverter;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class RevitVersionAndUserCheckBoxToVisiblity : BaseMultiValueConverter<RevitVersionAndUserCheckBoxToVisiblity>
		{


        public RevitVersionAndUserCheckBoxToVisiblity() : base()
        {
        }

        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
            bool RevitMatch;
            bool seriesIsConfigure;
            // Both inputs must be boxed bools. If either is null or of another type, the target
            // keeps its current visibility instead of falling back to Collapsed.
            if (values[0] != null && values[0] is bool)
                {
                RevitMatch = System.Convert.ToBoolean(values[0]);
                }
            else
                {
                return Binding.DoNothing;
                }

            if (values[1] != null && values[1] is bool)
                {
                seriesIsConfigure = System.Convert.ToBoolean(values[1]);
                }
            else
                {
                return Binding.DoNothing;
                }

            // true+true gives Visible; true+false or false+true gives Collapsed, which also
            // removes the element from layout.
            if (RevitMatch && seriesIsConfigure)
                {
                return Visibility.Visible;
                }



            return Visibility.Collapsed;
            }

        public override object[] ConvertBack(object value,Type[] targetTypes, object parameter, CultureInfo culture)
            {
            return null;
            }
        }
    }
