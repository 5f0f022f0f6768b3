/*
 * Backs the trial-warning screen: DaysLeft builds the remaining-days text from the injected
 * license, and BuyNowCommand is exposed for binding. The DI constructor starts
 * InitializeAsync(null) in the background before it stores the license.
 */
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Language;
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
        /// Fills the localized TrialLeft text with the licence's remaining days; with 5 days left
        /// it reads "Your Trial Has 5 Days Left!". It needs a license, so only instances built
        /// with the DI constructor can supply it.
        /// </summary>
        public string DaysLeft
        {
            get
            {
                return string.Format(LangDictCommon.TrialLeft, license.DaysRemaining());
            }
        }

        public IBuyNowCommand BuyNowCommand { get; }
    }
}
