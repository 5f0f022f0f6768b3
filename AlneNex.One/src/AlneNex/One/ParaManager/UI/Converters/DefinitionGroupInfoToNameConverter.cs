/*
 * One-way converter that shows a definition group's parameter-group name as text.
 */
using System;
using System.Globalization;

using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.UI.Converters.BaseValueConverter;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class DefinitionGroupInfoToNameConverter : BaseValueConverter<DefinitionGroupInfoToNameConverter>

        {
        public DefinitionGroupInfoToNameConverter()
            {

            }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
            DefinitionGroupInfo groupInfo = value as DefinitionGroupInfo;

			// A null value, or one that is not a DefinitionGroupInfo, yields an empty string
			// instead of Binding.DoNothing, so the target text is cleared rather than kept.
			if (groupInfo == null)
				{
				return "";
				}


			return groupInfo.GetParameterGroupName;
			}

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
            throw new NotSupportedException();
            }
		}
	}
