/*
 * Multi-binding converter that enables or disables an editor from a parameter's storage kind
 * (values[0]) and its update state (values[1]). The converter parameter "description" adds one
 * extra rule for the description field. If either input is missing or of the wrong type, the
 * target is left unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using AlneNex.One.ParaManager.Core.Models.Enums;
using AlneNex.One.ParaManager.Models;
using AlneNex.One.ParaManager.Models.Enums;
using AlneNex.One.ParaManager.UI.Converters.BaseValueConverter;

namespace AlneNex.One.ParaManager.UI.Converters
    {
    public class StatesAndParameterBindingToBool : BaseMultiValueConverter<StatesAndParameterBindingToBool>
		{
        public StatesAndParameterBindingToBool() : base()
		{

        }

        public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
			ParametersStorge parametersStorge;
			UpdateStates states;

			if (values[0] != null && values[0] is ParametersStorge)
				{
				parametersStorge =(ParametersStorge)values[0];
				}
			else
				{
				return Binding.DoNothing;
				}


			if (values[1] != null && values[1] is UpdateStates)
				{
				states = (UpdateStates)values[1];
				}
			else
				{
				return Binding.DoNothing;
				}

			// With parameter "description", the Successful and ToDuplicate states return false
			// whatever the storage kind. Other states, and any other parameter value, fall through
			// to the storage check.
			switch (parameter?.ToString())
				{
				case "description":
					if (states== UpdateStates.Successful || states == UpdateStates.ToDuplicate)
						{
						return false;

						}
					break;
				}

			// it only can be seccessfull when shared states is not selected and the type is not shared param
			switch (parametersStorge.ParamType)
				{
				// Every kind except SharedParameter returns true. For a shared parameter, ToCreate
				// and ToDuplicate break out to false. For example, SharedParameter with ToCreate
				// gives false, while SharedParameter with Successful gives true.
				case ParametersStorgeEnum.NoValue:
                    return true;
				case ParametersStorgeEnum.FamilyParameter:
                    return true;

				case ParametersStorgeEnum.ProjectParameter:
					return true;

				case ParametersStorgeEnum.GlobalParameter:
					return true;

				case ParametersStorgeEnum.SharedParameter:
					switch (states)
						{
						case UpdateStates.ToCreate:
							break;

						case UpdateStates.ToDuplicate:
							break;

						default:
							return true;
							}
					break;

				default:
					return true;
                }

            // Reached only for a shared parameter in the ToCreate or ToDuplicate state.
            return false;
            }

        public override object[] ConvertBack(object value,Type[] targetTypes, object parameter, CultureInfo culture)
            {
            return null;
            }
        }
    }
