/*
 * Turns a ParameterGroupAction value into its localized label from the project resources, for
 * display only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using AlneNex.One.ParaManager.UI.Converters.BaseValueConverter;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class ParameterGroupActionToNameConverter : BaseValueConverter<ParameterGroupActionToNameConverter>

        {
        public ParameterGroupActionToNameConverter()
            {

            }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
            ParameterGroupAction action;

            // The value must be a boxed ParameterGroupAction; null or any other type leaves the
            // target unchanged.
            if (value is ParameterGroupAction)
                {
                action = (ParameterGroupAction)value;
                }
            else
                {
                return Binding.DoNothing;
                }



            // Only ValuesMustMatch and ValuesAligned have labels. Every other member hits the
            // default and the target keeps its previous text, so a new member needs both a case
            // here and a resource string before it can be shown.
            switch (action)
                {

                case ParameterGroupAction.ValuesMustMatch:
                    return Properties.Resources.ValuesMustMatch;
                case ParameterGroupAction.ValuesAligned:
                    return Properties.Resources.ValuesAligned;
                

                default:
                    return Binding.DoNothing;
                }

         
            }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
            // The source is never written back.
            return Binding.DoNothing ;
            }
        }
    }
