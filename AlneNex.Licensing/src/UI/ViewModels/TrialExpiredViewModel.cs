/*
 * Backs the trial-expired screen with BuyNowCommand and SupportCommand. The DI constructor stores
 * both commands, then starts InitializeAsync(null) on the thread pool without waiting. The
 * parameterless constructor does neither, so its commands stay null.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    public class TrialExpiredViewModel : BaseViewModel,ITrialExpiredViewModel
    {
        private readonly ISupportCommand supportCommand;

        public TrialExpiredViewModel()
        {

        }

        public TrialExpiredViewModel(IBuyNowCommand buyNowCommand,ISupportCommand supportCommand)
        {
            this.BuyNowCommand = buyNowCommand;
            this.supportCommand = supportCommand;
            // Not awaited, so the view model can be bound before initialization has finished.
            Task.Run(async () => await this.InitializeAsync(null));
        }

        public IBuyNowCommand BuyNowCommand { get; }

        public ISupportCommand SupportCommand
        {
            get
            {
                return this.supportCommand;
            }
        }
    }
}
