/*
 * Parameter dialog for generated sheets; on apply it saves the used and available lists as the
 * sheet set.
 */
using System.Linq;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.ViewModels;
using AlneNex.One.SheetGen.Services;

namespace Support
{
    internal class SheetParametersViewModel : ScopedParametersViewModel<SheetInfo>, ISheetParametersWindowViewModel
    {
        public SheetParametersViewModel(IPlaceholderSheetSource dataCollector)
            : base(dataCollector)
        {

        }

        /// <summary>
        /// The used list is saved in its current order, which the move commands control.
        /// </summary>
        protected override void SaveSelection()
        {
            ParametersManagerService.Instance.SetSheetSetActiveParameters(UsedParameters.ToList());
            ParametersManagerService.Instance.SetSheetSetAvailableParameters(AvailableParameters.ToList());
        }


    }
}
