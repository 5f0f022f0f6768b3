/*
 * Parameter dialog for placeholder sheets; on apply it saves the used and available lists as the
 * placeholder set.
 */
using System.Linq;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.ViewModels;
using AlneNex.One.SheetGen.Services;

namespace Support
{
    internal class PlaceholderParametersViewModel 
        : ScopedParametersViewModel<PlaceholderSheet>, IPlaceholderParametersWindowViewModel
    {
        public PlaceholderParametersViewModel(IPlaceholderSheetSource dataCollector)
            : base(dataCollector)
        {

        }


        /// <summary>
        /// Both lists are copied, so later edits in the dialog do not reach the saved sets.
        /// </summary>
        protected override void SaveSelection()
        {
            ParametersManagerService.Instance.SetPlaceholderSetActiveParameters(UsedParameters.ToList());
            ParametersManagerService.Instance.SetPlaceholderSetAvailableParameters(AvailableParameters.ToList());
        }
    }
}
