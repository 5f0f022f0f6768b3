/*
 * The rest of ParameterBaseModel: the window the grid's view model belongs to (its dialogs' owner,
 * whose dispatcher the progress updates run on), the status line and progress bar the views bind
 * to, the calls its views make to lock the buttons while a task runs, the storage filter the
 * grid's type header sets, and the names the family window reads the model by. Written from those
 * callers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using AlneNex.One.ParaManager.Core.Models;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.ViewModels
{
    public abstract partial class ParameterBaseModel
    {
        private string _statusText;
        private bool _isProgressBarVisible;

        public Window OwnerWindow { get; set; }

        public Window GetWindow() => OwnerWindow;

        public string StatusText
        {
            get => _statusText;
            set
            {
                _statusText = value;
                OnPropertyChanged(nameof(StatusText));
            }
        }

        public bool IsProgressBarVisible
        {
            get => _isProgressBarVisible;
            set
            {
                _isProgressBarVisible = value;
                OnPropertyChanged(nameof(IsProgressBarVisible));
            }
        }

        public void SetStatusBarMessage(string message) => StatusText = message;

        /// <summary>While a task reads or writes the model, the buttons that start another are off.</summary>
        public void LockButtonsWhenGettingInfo(bool isLocked)
        {
            IsProcessing = isLocked;
            OnPropertyChanged(nameof(IsProcessing));
        }

        /// <summary>Set while the nested parameters are refreshed after a task made host parameters.</summary>
        public bool IsAutoNestedElementUpdate { get; private set; }

        public void AutoNestedElementUpdate(bool isUpdating) => IsAutoNestedElementUpdate = isUpdating;

        /// <summary>Tells the bindings that every property of the model may have changed.</summary>
        public void NotifyOfPropertyChange(object model) => OnPropertyChanged(string.Empty);

        /// <summary>The rows, as the family window names them.</summary>
        public ObservableCollection<ParameterInfo> ParameterDataModelBase => Parameters;

        /// <summary>The cell-edit callback, as the family window names it.</summary>
        public CancelDgCellEditDelegate CancelDgCellEditEvent
        {
            get => CancelDatagridCellEdit;
            set => CancelDatagridCellEdit = value;
        }

        /// <summary>The storage filters the header combo lists.</summary>
        public List<ParametersStorge> GetParamTypes() => Bindings;

        public List<Column> ColumnsInfo => Columns;

        public void CategorySourceIdOfCollection(List<ParameterInfo> parameters, ComboBox comboBox) => ChangeBindingByProperty(parameters, comboBox);

        /// <summary>What the family window's refresh asks of the model: the status is rebuilt.</summary>
        public void RefreshWorksets() => UpdateStatus();

        public void RefreshParamTypes(ComboBox comboBox) => ChangeShowParameterWithParameterTypeCategory(comboBox);

        /// <summary>
        /// The "all" entry turns every storage filter on; any other entry leaves only its own on.
        /// FilterParameters reads the filters when the grid is refreshed.
        /// </summary>
        public void ChangeShowParameterWithParameterTypeCategory(ComboBox comboBox)
        {
            if (comboBox.SelectedItem is not ParametersStorge selected) return;
            bool all = comboBox.SelectedIndex == 0;
            foreach (var binding in Bindings)
            {
                binding.IsChecked = all || binding == selected;
            }
        }
    }
}
