/*
 * Backs the trial-success screen with CancelTrialCommand. The DI constructor stores it and starts
 * InitializeAsync(null) on the thread pool without awaiting it, while the parameterless
 * constructor does neither.
 */
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    

    public class TrialSuccessViewModel : BaseViewModel,ITrialSuccessViewModel
    {

        public TrialSuccessViewModel()
        {
            
        }

        public TrialSuccessViewModel(ICancelTrialCommand cancelTrialCommand)
        {
            this.CancelTrialCommand = cancelTrialCommand;
            Task.Run(async () => await this.InitializeAsync(null));  
        }

        public ICancelTrialCommand CancelTrialCommand { get; }
    }
}
