/*
 * Exposes the buy-now and support commands. Only the constructor that receives them assigns them
 * and sets IsActive; the parameterless one leaves both null.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Commands;
using System.Windows;

namespace AlneNex.Licensing.UI.ViewModels
{
    public class TrialExpiredViewModel : BaseViewModel, ITrialExpiredViewModel
    {
        public TrialExpiredViewModel()
        {
        }

        public TrialExpiredViewModel(IBuyNowCommand buyNowCommand, ISupportCommand supportCommand)
        {
            BuyNowCommand = buyNowCommand;
            SupportCommand = supportCommand;
            IsActive = true;
        }

        /// <inheritdoc/>

        public IBuyNowCommand BuyNowCommand { get; }

        /// <inheritdoc/>

        public ISupportCommand SupportCommand { get; }
    }
}
