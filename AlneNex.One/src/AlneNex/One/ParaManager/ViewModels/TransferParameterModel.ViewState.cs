/*
 * The rest of TransferParameterModel: the families it lists, the storage choices it filters by,
 * the grid that last had the focus, whether a task runs, the model view it works beside, and the
 * row its add command makes. Written from TransferParameterModel and its views.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using AlneNex.One.ParaManager.Models;

namespace AlneNex.One.ParaManager.ViewModels
{
    /// <summary>The grid of the transfer view that last had the focus.</summary>
    public enum FocusedControl
    {
        Families,
        Parameters
    }

    public partial class TransferParameterModel
    {
        public ObservableCollection<FamilyInfo> FamiliesByInstance { get; set; }

        /// <summary>The storage choices the transfer grid is filtered by.</summary>
        public List<ParametersStorge> SourceType => Bindings;

        public FocusedControl LastFocusedControl { get; set; }

        /// <summary>True while a transfer runs.</summary>
        public bool IsWorking => IsProcessing;

        /// <summary>The model parameter view the transfer view works beside (its parent model).</summary>
        public ModelParameterModel ModelParameterModel
        {
            get => ParentModel as ModelParameterModel;
            set => ParentModel = value;
        }

        /// <summary>The family parameter view the transfer view works beside (its parent model).</summary>
        public FamilyParameterModel FamilyParameterModel
        {
            get => ParentModel as FamilyParameterModel;
            set => ParentModel = value;
        }

        /// <summary>The parameter view whose grid columns the transfer grids follow.</summary>
        public ParameterBaseModel SharedParameterModel => ParentModel;

        /// <summary>The transfer tab works in transfer mode, the family tab on the parameter list.</summary>
        public void AssignSharedParameter(bool isTransfer) => IsTransfer = isTransfer;

        /// <summary>The families of the transfer panel.</summary>
        public ObservableCollection<FamilyInfo> Items => FamiliesByInstance;

        /// <summary>The storage choices of the transfer panel.</summary>
        public List<ParametersStorge> SortOptionsCMB => SourceType;

        /// <summary>The rename of the transfer panel.</summary>
        public void ChangeName(ModifyInfo modifyInfo, List<ParameterInfo> parameters) => ModifyParameters(modifyInfo, parameters);

        /// <summary>The status rebuilt after each change in the transfer panel.</summary>
        public void Refresh() => UpdateStatus();

        /// <summary>The model whose parameter list the transfer panel filters.</summary>
        public TransferParameterModel ParameterSource => this;

        /// <summary>Runs the parameter filter again over the list.</summary>
        public void ReloadParameters() => System.Windows.Data.CollectionViewSource.GetDefaultView(Parameters).Refresh();

        /// <summary>The rows selected in the family parameters grid.</summary>
        public System.Collections.IList SelectedParameters
        {
            get => SelectedItems;
            set => SelectedItems = value;
        }

        /// <summary>What the family parameters panel does when bound again: the status is rebuilt.</summary>
        public void DisposeInitFamilies() => UpdateStatus();

        public System.Windows.Controls.TextBlock StatusTextBlock
        {
            get => StatusLabel;
            set => StatusLabel = value;
        }

        /// <summary>A command can start while no transfer runs.</summary>
        private bool FireTask(object parameter) => !IsWorking;

        private ParameterInfo GetParameterInfo() => AddParameter();
    }
}
