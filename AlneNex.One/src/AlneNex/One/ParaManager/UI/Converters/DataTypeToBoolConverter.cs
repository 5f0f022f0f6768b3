/*
 * Multi-binding converter that decides whether a parameter's value field is enabled. It returns
 * false when values[1] is a mapping marked New, false when values[0] matches one of the listed
 * fixed data types, and true for any other data type.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class DataTypeToBoolConverter : BaseValueConverter.BaseMultiValueConverter<DataTypeToBoolConverter>
        {

		
		public DataTypeToBoolConverter()
		{

		}

		public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {



			// first check if its a type and not the addd

			MappingParameter replace = values[1] as MappingParameter;
			if(replace != null )
			{

				if (replace.Map == MappingEnum.New)
				{
					return false;
				}
			}

            ParameterTypeInfo dataType = values[0] as ParameterTypeInfo;

			if (dataType == null)
				{
				return Binding.DoNothing;
				}

			// Each name is tested through ParameterTypeInfo.Equals with a string argument. A match
			// returns false; for example "Length" gives false, while a type not in the list gives
			// true.
			if (dataType.Equals("Integer") 
				|| dataType.Equals("Number")
				|| dataType.Equals("Length")
				|| dataType.Equals("Angle")
				|| dataType.Equals("Slope")
				|| dataType.Equals("YesNo")
				|| (dataType.Equals("FamilyType")
					))
				{
				return false;
				}


			return true;
			}


        public override object[] ConvertBack(object value,Type[] targetTypes, object parameter, CultureInfo culture )
            {
            return null;
            }
        }
    }
