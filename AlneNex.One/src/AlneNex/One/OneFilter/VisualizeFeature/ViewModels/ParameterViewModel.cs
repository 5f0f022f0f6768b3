/*
 * Wraps a Revit parameter for display and filtering. At construction it copies the definition, the
 * storage type as an integer and the definition's name; the Parameter itself is not kept, so later
 * changes to its value are not reflected. Name can be changed and raises a change notification.
 * ParameterTypes is set only by the second constructor or by its setter, which raises no
 * notification.
 */
#region Imports

using Autodesk.Revit.DB;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.OneFilter.CommonLibrary;
using Element = Autodesk.Revit.DB.Element;

#endregion Imports

namespace AlneNex.One.OneFilter.VisualizeFeature.ViewModels
{
    public class ParameterViewModel : ViewModelBase
    {
        #region Private Fields

        private string name;
        private readonly Definition paramDefiniton;
        private readonly int paramType;
        private ParameterEnum  parameterTypes;

        #endregion Private Fields

        #region Public Constructors

        public ParameterViewModel(Parameter p)
        {
            paramDefiniton = p.Definition;
            // Stored as an integer so that ParamType.ToString() matches the storage-type values
            // the navigator's filter compares against.
            this.paramType = (int)p.StorageType;
            this.name = paramDefiniton.Name;
        }


        public ParameterViewModel(Parameter p, ParameterEnum parameterEnum)
        {
            paramDefiniton = p.Definition;
            this.paramType = (int) p.StorageType;
            this.name = paramDefiniton.Name;
            ParameterTypes = parameterEnum;
        }

        #endregion Public Constructors

        #region Properties

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Renaming changes only the displayed name, not ParamDefiniton.
                name = value;
                OnPropertyChanged(() => Name);
            }
        }

        public Definition ParamDefiniton => paramDefiniton;

        public ParameterEnum ParameterTypes
        {
            get
            {
                return parameterTypes;
            }
            set
            {
                parameterTypes = value;
            }
        }

        public int ParamType => paramType;

        #endregion Properties
    }
}
