/*
 * Backs the trial sign-up form by exposing a TrialModel whose Customer the form edits, the country
 * list, and the trial, activate-trial and cancel-trial commands. Whenever a Customer property
 * changes, it asks WPF to query commands again. That request reaches BaseCommand.CanExecuteChanged
 * through CommandManager.RequerySuggested, so checks such as ActivateTrialCommand.CanExecute run
 * again.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using AlneNex.Licensing.Contracts;
using AlneNex.Licensing.Internal;
using AlneNex.Licensing.UI.Commands;
using AlneNex.Licensing.UI.Models;
using System.Collections.Generic;
using System.Windows.Input;

namespace AlneNex.Licensing.UI.ViewModels
{
    /// <summary>
    /// Defines the <see cref="TrialViewModel" />
    /// </summary>
    public class TrialViewModel : BaseViewModel, ITrialViewModel
    {
        private List<string> _countries = new List<string>();
        private readonly TrialModel _model = new TrialModel();

        public TrialViewModel()
        {
        }

        public TrialViewModel(ITrialCommand trialCommand, IActivateTrialCommand activateTrialCommand, ICancelTrialCommand cancelTrialCommand, UI.Services.ILoggerService logger)
        {
            TrialCommand = trialCommand;
            ActivateTrialCommand = activateTrialCommand;
            CancelTrialCommand = cancelTrialCommand;
            IsActive = true;
            Countries = CountryList.Countries;
            // Only the Customer instance present at construction is observed; a Customer assigned
            // to Model.Customer later does not trigger the query.
            Model.Customer.PropertyChanged += (s, e) =>
            {
                CommandManager.InvalidateRequerySuggested();
            };
        }

        /// <inheritdoc/>

        public List<string> Countries { get => _countries; set => _countries = value; }

        /// <inheritdoc/>

        public TrialModel Model { get => _model; }

        /// <inheritdoc/>
        public ITrialCommand TrialCommand { get; }
        /// <inheritdoc/>

        public IActivateTrialCommand ActivateTrialCommand { get; }

        /// <inheritdoc/>

        public ICancelTrialCommand CancelTrialCommand { get; }
    }
}
