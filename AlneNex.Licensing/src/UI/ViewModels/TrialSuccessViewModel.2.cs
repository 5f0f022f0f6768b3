/*
 * Exposes the cancel-trial command. The constructor that receives it stores it and sets IsActive,
 * while the parameterless constructor does neither.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.ViewModels
{
    /// <summary>
    /// Defines the <see cref="TrialSuccessViewModel" />
    /// </summary>
    public class TrialSuccessViewModel : BaseViewModel, ITrialSuccessViewModel
    {
        public TrialSuccessViewModel()
        {
        }

        public TrialSuccessViewModel(ICancelTrialCommand cancelTrialCommand)
        {
            CancelTrialCommand = cancelTrialCommand;
            IsActive = true;
        }

        /// <inheritdoc/>

        public ICancelTrialCommand CancelTrialCommand { get; }
    }
}
