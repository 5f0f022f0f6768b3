/*
 * Queues several copies of a table view, each named from a base name plus a three-digit number.
 * The add command builds the base name and passes it through
 * AdjustViewNameAccordingToCopyNameToViewTemplates. It then raises the number until
 * IsViewNameValid accepts the name, and hands the name to AddView. AddView marks the new table
 * ToAdd and stores it in both SharedViewModel.TablesToAdd and _existingTables. Setting
 * NumberOfCopies triggers validation that rejects counts above fifty.
 */
using System.Collections.Generic;
using System.Windows;
using AlneNex.One.Internationalized;
using AlneNex.One.TGDatabaseLayer;

namespace AlneNex.One.TableGen.ViewModels
{
    public class AddBulkViewModel : AddBaseViewModel
    {
        public AddBulkViewModel()
        {
        }

        public AddBulkViewModel(List<SelectedExcel> existingTables) : base(existingTables)
        {
            NotifyPropertyChanged = false;

            AddToViewCommand = new Commons.Models.CommandBase<Window>(InternalAddCommand, CanAdd);
        }

        int numberOfCopies = 1;
        public int NumberOfCopies
        {
            get { return numberOfCopies; }
            set 
            {
                numberOfCopies = value;
                OnPropertyChanged("NumberOfCopies");

                DataValidationCall("NumberOfCopies");
            }
        }


        private void InternalAddCommand(Window win)
        {
            AddCopies();
            win.DialogResult = true;
        }

        internal void AddCopies()
        {
            int copy = 1;
            // With NumberOfCopies at zero or below, no view is added, yet the dialog still closes
            // with a true result.
            while (copy <= NumberOfCopies)
            {
                // A CopyFrom of zero takes the base name from SelectedViewName; any other value
                // uses ViewNameString.
                string viewName = CopyFrom == 0 ? SelectedViewName : ViewNameString;

                viewName = AdjustViewNameAccordingToCopyNameToViewTemplates(viewName);

                // Numbering restarts at one for every copy, so base "Plan" tries "Plan 001", then
                // "Plan 002" and so on; past 999 the number grows to four digits.
                int copyNumber = 1;
                string finalViewName = $"{viewName} {copyNumber:D3}";
                while (IsViewNameValid(finalViewName) == false)
                {
                    copyNumber++;
                    finalViewName = $"{viewName} {copyNumber:D3}";
                }

                AddView(finalViewName);
                copy++;
            }
        }

        protected bool IsViewNameValid(string viewName)
        {
            bool res = ContainsInvalidCharacters(viewName) == false;
            // A name passes only if it has no invalid characters and is not taken yet.
            res = res && IsViewNameUnique(viewName);

            return res;
        }

        private void AddView(string viewName)
        {
            var newTab = CreateNewTable(viewName);
            newTab.UpdateState = UpdateStates.ToAdd;

            SharedViewModel.TablesToAdd.Add(newTab);

            _existingTables.Add(newTab);
        }

        protected override void DataValidation(string propertyName)
        {
            if (propertyName == "NumberOfCopies")
            {
                // Returning here skips the base class checks whenever the count is above fifty;
                // exactly fifty still passes.
                if (NumberOfCopies > 50)
                {
                    AddError(propertyName, string.Format(TableGenStrings.NumberOfCopiesExceeded, 50));
                    return;
                }
            }

            base.DataValidation(propertyName);
        }
    }
}
