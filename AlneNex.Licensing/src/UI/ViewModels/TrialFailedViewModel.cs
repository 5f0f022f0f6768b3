/*
 * Backs the trial-failed screen with a single BuyNowCommand. Only the parameterless constructor
 * starts InitializeAsync(null) in the background; the DI constructor stores the command and starts
 * nothing.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    

    public class TrialFailedViewModel : BaseViewModel,ITrialFailedViewModel
    {

        public TrialFailedViewModel()
        {
            Task.Run(async () => await this.InitializeAsync(null));  
        }

        public TrialFailedViewModel(IBuyNowCommand buyNowCommand)
        {
            this.BuyNowCommand = buyNowCommand;
            
        }

        public IBuyNowCommand BuyNowCommand { get; }
    }
}
