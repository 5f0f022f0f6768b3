/*
 * Backs the trial-warning screen: DaysLeft builds the remaining-days text from the injected
 * license, and BuyNowCommand is exposed for binding. The DI constructor starts
 * InitializeAsync(null) in the background before it stores the license.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.UI.Commands;

namespace AlneNex.Licensing.UI.ViewModels
{
    using System;
    using System.Text;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    public class TrialWarningViewModel : BaseViewModel,ITrialWarningViewModel
    {
        private ILicense license;
    
        public TrialWarningViewModel()
        {

        }

        public TrialWarningViewModel(ILicense license,IBuyNowCommand buyNowCommand)
        {
            this.BuyNowCommand = buyNowCommand;
            Task.Run(async () => await this.InitializeAsync(null));  
            this.license = license;
        }

        /// <summary>
        /// Joins the localized TrialRemainingText string, a space and the Days part of
        /// license.TrialRemaining; with 5 days left the text ends in " 5". It needs a license, so
        /// only instances built with the DI constructor can supply it.
        /// </summary>
        public string DaysLeft
        {
            get
            {
                return $"{this.LocalizationManager.GetString("TrialRemainingText")} {license.TrialRemaining.Days}";
            }
        }

        public IBuyNowCommand BuyNowCommand { get; }
    }
}
