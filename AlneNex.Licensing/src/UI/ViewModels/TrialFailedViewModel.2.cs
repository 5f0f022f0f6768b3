/*
 * Exposes the buy-now command. The parameterless constructor sets IsActive, while the one taking
 * the command only stores it, so IsActive depends on which constructor is used.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.ViewModels
{
    /// <summary>
    /// Defines the <see cref="TrialFailedViewModel" />
    /// </summary>
    public class TrialFailedViewModel : BaseViewModel, ITrialFailedViewModel
    {
        public TrialFailedViewModel()
        {
            IsActive = true;
        }

        public TrialFailedViewModel(IBuyNowCommand buyNowCommand)
        {
            BuyNowCommand = buyNowCommand;
        }

        /// <inheritdoc/>

        public IBuyNowCommand BuyNowCommand { get; }
    }
}
