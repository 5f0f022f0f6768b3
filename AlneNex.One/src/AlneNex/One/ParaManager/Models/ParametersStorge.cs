/*
 * Describes one parameter storage kind as a combo entry: its kind, a hidden flag and a checked
 * flag, plus a way to pick shared or family storage from a shared parameter file path.
 */
using AlneNex.One.ParaManager.Core.Base;
using AlneNex.One.ParaManager.Models.Enums;

using Support;

namespace AlneNex.One.ParaManager.Models
{
    public partial class ParametersStorge : CmbBase
    {
        public ParametersStorge()
        {
        }

        private ParametersStorgeEnum _Storge;
        public ParametersStorgeEnum Storge
        {
            get { return _Storge; }
            set { _Storge = value; }
        }

        private bool _IsHidden;
        public bool IsHidden
        {
            get { return _IsHidden; }
            set { _IsHidden = value; }
        }

        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            // Only IsChecked raises change notification, so a bound check box follows code changes
            // to it, while later changes to Storge or IsHidden are not pushed to bindings.
            set { _IsChecked = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Returns SharedParameter when either test on the path passes, with the PatternMatchCache
        /// test tried first; every other path falls back to FamilyParameter. The instance's own
        /// Storge is neither read nor set.
        /// </summary>
        internal ParametersStorgeEnum ResolveStorgeKind(string sharedParameterFilePath)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(sharedParameterFilePath, "Common-SharedParameter") || sharedParameterFilePath == "SharedParameter")
                return ParametersStorgeEnum.SharedParameter;
            return ParametersStorgeEnum.FamilyParameter;
        }
    }
}
