/*
 * Shows the number of trial days left and offers the buy-now command. DaysLeft formats the
 * localized message with the license's DaysLeft on every read instead of caching the text.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class TrialWarningViewModel : BaseViewModel, ITrialWarningViewModel
    {
        private ILicense _license;

        public TrialWarningViewModel()
        {
        }

        public TrialWarningViewModel(ILicense license, IBuyNowCommand buyNowCommand)
        {
            BuyNowCommand = buyNowCommand;
            IsActive = true;
            _license = license;
        }

        /// <inheritdoc/>

        public string DaysLeft { get => string.Format(UI.Properties.Resources.TrialDaysLeftMessage, _license.DaysLeft); }

        /// <inheritdoc/>


        public IBuyNowCommand BuyNowCommand { get; }
    }
}
