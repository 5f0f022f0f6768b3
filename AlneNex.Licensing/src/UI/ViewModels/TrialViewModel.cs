/*
 * Backs the trial sign-up screen: a TrialModel holds the entered data, Countries holds the
 * choices, and three commands act on them. The DI constructor starts two independent background
 * tasks and waits for neither. One is InitializeAsync(null); the other is
 * ITrialCommand.GetCountriesAsync, which receives this view model's Countries list and the logger.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;
using AlneNex.Licensing.UI.Services;

namespace AlneNex.Licensing.UI.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    

    public class TrialViewModel : BaseViewModel,ITrialViewModel
    {
        /// <summary>
        /// Non-null from the start, so a list instance already exists when the background task
        /// receives it.
        /// </summary>
        private List<string> countries = new List<string>();
        private readonly TrialModel _model = new TrialModel();
        public TrialViewModel()
        {

        }

        public TrialViewModel(ITrialCommand trialCommand,IActivateTrialCommand activateTrialCommand,ICancelTrialCommand cancelTrialCommand,ILoggerService logger)
        {
            this.TrialCommand = trialCommand;
            ActivateTrialCommand = activateTrialCommand;
            CancelTrialCommand = cancelTrialCommand;
            Task.Run(async () => await this.InitializeAsync(null));
            // this.Countries is read when the task runs, so the call works on whichever list is
            // assigned at that moment; a later assignment to Countries does not redirect it.
            Task.Run(async () => await trialCommand.GetCountriesAsync(this.Countries,logger));
        }

        public List<string> Countries
        {
            get
            {

                return this.countries;
            }

            // Replaces the list reference without raising a change notification.
            set
            {
                this.countries = value;
            }
        }

        public TrialModel Model
        {
            get
            {
                return this._model;
            }

        }

        public ITrialCommand TrialCommand { get;  }
        public IActivateTrialCommand ActivateTrialCommand { get; }
        public ICancelTrialCommand CancelTrialCommand { get; }
    }
}
