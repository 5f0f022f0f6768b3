/*
 * Loads the project's view templates into a filterable grid and runs the template batch actions.
 * SetViewTemplates builds the template rows, the discipline and type filter lists, and the grid's
 * collection view. That view's filter, ViewTemplateFilter, combines these lists with the shared
 * search text, the hide-unchecked flag and the has-associate flag; the filter commands update a
 * list and then refresh. AssociateViewTemplate counts how many views use each template, so Views
 * must exist first. Trash, delete and duplicate reuse the main file's YesNoDialogOpener and
 * DuplicateViews.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using Autodesk.Revit.UI;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.QuickViews.Models;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Models;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Interfaces;
using AlneNex.One.Commons.UI.Windows;
using BrowserSupport;
using Support;
using ViewDuplicateOption = Autodesk.Revit.DB.ViewDuplicateOption;

namespace AlneNex.One.SheetGen.ViewModels
{
    public partial class ViewManagerViewModel
    {
        #region Properties
        public ICollectionView ViewTemplatesView
        {
            get { return _viewTemplatesView; }
            set { _viewTemplatesView = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Setting this recomputes both status lines through RefreshCounts, which is why
        /// ViewSetClicked assigns it.
        /// </summary>
        public int SelectedCount
        {
            get
            {
                return _selectedCount;
            }
            set
            {
                _selectedCount = value; RefreshCounts(); OnPropertyChanged("SelectedCount");
            }
        }
        /// <summary>
        /// Number of checked templates, recomputed after loading and after ReloadTemplate.
        /// </summary>
        public int ViewsCount
        {
            get { return _viewsCount; }
            set { _viewsCount = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Read by ViewTemplateFilter: when true, only checked templates pass.
        /// </summary>
        public bool HideUnChecked
        {
            get { return _hideUnChecked; }
            set { _hideUnChecked = value; OnPropertyChanged(); }
        }
        /// <summary>
        /// Read by ViewTemplateFilter: when true, only templates that AssociateViewTemplate marked
        /// as used by some view pass.
        /// </summary>
        public bool HasAssociateView
        {
            get { return _hasAssociateView; }
            set { _hasAssociateView = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Starts as a list of every template. The context menu and the delete and duplicate
        /// template commands act on it, not on the checked flags.
        /// </summary>
        public IList<ViewManagerView> SelectedViewTemplate
        {
            get { return _selectedViewTemplate; }
            set { _selectedViewTemplate = value; OnPropertyChanged(); }
        }
        public ObservableCollection<ViewManagerView> ViewTemplates
        {
            get { return _viewTemplates; }
            set { _viewTemplates = value; OnPropertyChanged(); }
        }
        public ObservableCollection<BatchAction> BatchActionsTemplate
        {
            get { return _batchActionsTemplate; }
            set { _batchActionsTemplate = value; }
        }
        /// <summary>
        /// Status line of the views grid, written by RefreshCounts; TotalViews holds the same
        /// format for the templates.
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; OnPropertyChanged(); }
        }
        public string TotalViews
        {
            get { return _total; }
            set { _total = value; }
        }
        public int SelectedBatchTemplateIndex
        {
            get { return _selectedBatchTemplateIndex; }
            set
            {
                _selectedBatchTemplateIndex = value;
                OnPropertyChanged();
            }
        }
        public BatchAction SelectedBatchActionsTemplate
        {
            get
            {
                return _selectedBatchActionsTemplate;
            }
            set
            {
                _selectedBatchActionsTemplate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Filter state whose Selections are tested by ViewTemplateFilter, where a selection with
        /// Id 0 lets every template through.
        /// </summary>
        public ViewFilters ViewDiscipline
        {
            get
            {
                return _viewDiscipline;
            }
            set
            {
                _viewDiscipline = value;
            }
        }

        public ViewFilters ViewFilterType
        {
            get
            {
                return _viewFilterType;
            }
            set
            {
                _viewFilterType = value;
            }
        }

        public bool IsEditViewTemplateEnable
        {
            get { return _isEditViewTemplateEnable; }
            set { _isEditViewTemplateEnable = value; OnPropertyChanged(); }
        }
        #endregion

        private void SetViewTemplates()
        {
            GeneralFunction.GetService<ICustomLogger>()?.Enter();
            var viewTemplatesList = ViewCacheFilters.GetViewTemplates(dbDoc)
                .Select(v => new ViewManagerView(v) { CurrentState = UpdateStates.Updated })
                .ToList();

            viewTemplatesList = viewTemplatesList.OrderBy(n => n.ViewName, new StringLogicalComparer()).ToList();

            // One entry per view type found among the templates, with the type's integer value as
            // Id. The comparer drops repeats, and the list is then sorted by Id.
            var viewTypeItems = viewTemplatesList
                .Select(x => new SelectionNamedItem((int)x.ViewType, x.ViewTypeName))
                .Distinct(new SelectionItemComparer())
                .ToList();

            viewTypeItems.Sort((a, b) => a.EnumValue.CompareTo(b.EnumValue));

            // Discipline entries skip templates whose Discipline is 0, so that value gets no entry
            // of its own.
            var disciplineItems = viewTemplatesList
                        .Where(p => p.Discipline != 0)
                        .Select(x => new SelectionNamedItem((int)x.Discipline, x.Discipline.ToString()))
                        .Distinct(new SelectionItemComparer())
                        .ToList();

            ViewDiscipline = new ViewFilters();
            // Each filter is loaded with its entries and the matching All label.
            ViewDiscipline.OnBeginLoad(ViewDiscipline, disciplineItems, Resources.StringsCommon.All);
            ViewFilterType = new ViewFilters();
            ViewFilterType.OnBeginLoad(ViewFilterType, viewTypeItems, Resources.StringsCommon.AllTypes);

            ViewTemplates = new ObservableCollection<ViewManagerView>(viewTemplatesList);
            // The grid shows the collection's default view; setting Filter here makes every
            // Refresh call ViewTemplateFilter for each row.
            ViewTemplatesView = CollectionViewSource.GetDefaultView(ViewTemplates);
            ViewTemplatesView.Filter = ViewTemplateFilter;
            // This needs Views, which Init builds before it calls this method.
            AssociateViewTemplate();

            // A separate list holding every template, so the template commands have a selection
            // from the start.
            SelectedViewTemplate = new List<ViewManagerView>(ViewTemplates);
            ViewsCount = ViewTemplates.Count(x => x.IsChecked);

            BatchActionsTemplate = new ObservableCollection<BatchAction>(Functions.GetTemplateBatchActions());
            // The first batch entry is selected; index 0 is the value
            // BatchActionTemplateSelectionChanged treats as no action.
            SelectedBatchActionsTemplate = BatchActionsTemplate[0];
            RefreshCounts();

            GeneralFunction.GetService<ICustomLogger>()?.Exit();
        }

        public void AssociateViewTemplate()
        {
            // Count the views that use each view template.
            var selectedViewTemplates =
                Views.GroupBy(n => n.View.ViewTemplateId)
                .ToDictionary(n => n.Key, n => n.ToList().Count);
            // Example: three views using template T give T the color for 3 and mark it associated;
            // a template that no view uses gets color 0.
            foreach (var item in ViewTemplates)
            {
                // Templates are matched on MainViewId against the ViewTemplateId keys of the
                // grouping.
                if (selectedViewTemplates.Any(n => n.Key == item.MainViewId))
                {
                    var match = selectedViewTemplates.First(n => n.Key == item.MainViewId);
                    item.SetColorByNum(match.Value);
                    item.HasAssociate = true;
                    continue;
                }
                item.SetColorByNum(0);
            }
        }

        #region View Filter Commands
        /// <summary>
        /// Default view discipline Command. Applies the discipline filter and refreshes the view templates.
        /// </summary>
        [BindableMethod("FilterDiscipline")]
        public void FilterDiscipline()
        {
            ViewDiscipline.ChangeViewFilter(ViewDiscipline);
            RefreshViewTemplate();
        }
        /// <summary>
        /// Default view types Command. Applies the view type filter and refreshes the view templates.
        /// </summary>
        [BindableMethod("FilterType")]
        public void FilterType()
        {
            ViewFilterType.ChangeViewFilter(ViewFilterType);
            RefreshViewTemplate();
        }
        /// <summary>
        /// View Disciplines Command triggered when <see cref="CheckBox"/> View Disciplines is clicked.
        /// </summary>
        /// <param name="sender"></param>
        [BindableMethod("ChangeInViewDiscipline")]
        public void ChangeInViewDiscipline(object sender)
        {
            CheckBox checkBox = sender as CheckBox;
            ViewDiscipline.FilterViews(checkBox, ViewDiscipline, Resources.StringsCommon.All);
        }
        /// <summary>
        /// View Type Command triggered when <see cref="CheckBox"/> View Type is clicked.
        /// </summary>
        /// <param name="sender"></param>
        [BindableMethod("ChangeInViewType")]
        public void ChangeInViewType(object sender)
        {
            CheckBox checkBox = sender as CheckBox;
            ViewFilterType.FilterViews(checkBox, ViewFilterType, Resources.StringsCommon.AllTypes);
        }
        /// <summary>
        /// Command for refreshing view templates
        /// </summary>
        [BindableMethod("RefreshViewTemplate")]
        public void RefreshViewTemplate()
        {
            ViewTemplatesView.Refresh();
        }
        /// <summary>
        /// Custom Filter Function that operating when view ViewTemplatesView is refreshing or raising custom filter.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool ViewTemplateFilter(object o)
        {
            ViewManagerView viewManagerView = o as ViewManagerView;
            if (viewManagerView == null)
            {
                return false;
            }

            bool result = true;

            // A row passes when any discipline selection has Id 0 or equals its discipline; the
            // type check below works the same way.
            result = ViewDiscipline.DisplayItems.Exists(x => x.EnumValue == 0 || x.EnumValue == (int)viewManagerView.Discipline);

            if (result)
            {
                result = ViewFilterType.DisplayItems.Exists(x => x.EnumValue == 0 || x.EnumValue == (int)viewManagerView.ViewType);
            }

            if (result)
            {
                // The search text is shared with the views grid, but here only the template name
                // is matched.
                if (!string.IsNullOrEmpty(SearchText))
                {
                    result = viewManagerView.ViewName.ContainsIgnoreCase(SearchText);
                }
            }

            if (result)
            {
                result = !HideUnChecked || viewManagerView.IsChecked;
            }

            if (result)
            {
                result = !HasAssociateView || viewManagerView.HasAssociate;
            }

            return result;
        }
        #endregion
        /// <summary>
        /// Batch Actions Command that triggered when the template batch action changes.
        /// </summary>
        [BindableMethod("BatchActionTemplateSelectionChanged")]
        public void BatchActionTemplateSelectionChanged()
        {
            // Index 0 means no action; each branch below resets the index to 0 after use.
            if (SelectedBatchTemplateIndex == 0) return;
            var chosen = ViewTemplates.Where(t => t.IsChecked).ToList();

            // Acts on checked templates, not on the grid selection. With none checked, the
            // dropdown is reset and a message is shown.
            if (!chosen.Any())
            {
                SelectedBatchTemplateIndex = 0;
                ShowMessage.Show(Resources.StringsCommon.NoViewSelected, View, 250d);
                return;
            }

            if (SelectedBatchActionsTemplate.ActionName == Resources.StringsCommon.TrashTemplate)
            {
                SelectedBatchTemplateIndex = 0;
                // On confirm, the templates are marked ToTrash and sent to the document; templates
                // that were only proposed copies are removed from the list at once.
                bool response = YesNoDialogOpener(chosen, Resources.StringsCommon.TrashViewWarning);
            }

            if (SelectedBatchActionsTemplate.ActionName == Resources.StringsCommon.DuplicateTemplate)
            {
                SelectedBatchTemplateIndex = 0;
                DuplicateViews(chosen);
            }
        }
        /// <summary>
        /// Template duplication always uses the plain Duplicate option; NumberOfCopies from the dialog
        /// sets how many copies of each template are made.
        /// </summary>
        private void DuplicateViews(List<ViewManagerView> chosen)
        {
            IDuplicateView dialog = ContainerHolder.SecondaryContainer.GetService<IDuplicateView>(false);
            dialog.Owner = View;
            ViewDuplicateOption dupType = ViewDuplicateOption.Duplicate;
            bool? dialogResult = dialog.ShowDialog();
            if (dialogResult is true)
            {
                DuplicateViews(chosen, dupType, dialog.NumberOfCopies);
            }
        }
        /// <summary>
        /// Handler for the context menu of the view templates list.
        /// </summary>
        /// <param name="e"></param>
        [BindableMethod("ContextMenuOpeningTemplate")]
        public void ContextMenuOpeningTemplate(ContextMenuEventArgs e)
        {
            // An empty selection suppresses the menu; otherwise the menu is still suppressed while
            // the window is busy.
            if (SelectedViewTemplate == null || SelectedViewTemplate.Count == 0)
            {
                e.Handled = true;
                return;
            }
            FilterContextMenu(e);
        }
        /// <summary>
        /// Cancels the context menu while the window does not accept it.
        /// </summary>
        /// <param name="e"></param>
        private void FilterContextMenu(ContextMenuEventArgs e)
        {
            // Marking the opening event as handled keeps the context menu closed.
            if (WindowStatus.IsBusy(View))
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Refresh the View Template Collection.
        /// </summary>
        [BindableMethod("ReloadTemplate")]
        public void ReloadTemplate()
        {
            // ReloadViews reverts renamed templates and returns the proposed copies, which are
            // then removed from the list.
            ReloadViews(ViewTemplates.ToList()).ForEach(x => ViewTemplates.Remove(x));

            RefreshViewTemplate();
            ViewsCount = ViewTemplates.Count(x => x.IsChecked);
        }
        /// <summary>
        /// Opens the application's view template manager.
        /// </summary>
        [BindableMethod("EditViewTemplate")]
        public void EditViewTemplateOpen()
        {
            // PostCommand's result disables the button while the template manager is posted, and
            // OnEditViewTemplateClosed enables it again. If posting fails, the button stays
            // enabled.
            IsEditViewTemplateEnable = !CommandPoster.PostCommand(PostableCommand.ManageViewTemplates, OnEditViewTemplateClosed);
        }

        private void OnEditViewTemplateClosed()
        {
            IsEditViewTemplateEnable = true;
        }

        /// <summary>
        /// Delete Command of view Manager.
        /// </summary>
        [BindableMethod("DeleteViewTemplate")]
        public void DeleteViewTemplate()
        {
            // Uses the grid selection rather than the checked templates; the wording is chosen as
            // in Delete.
            string txt = SelectedViewTemplate.Count > 1
                ? Resources.StringsCommon.DeleteViews.ToLower()
                : Resources.StringsCommon.DeleteView.ToLower();
            string message = string.Format(Resources.StringsCommon.DeleteWarning, txt);
            List<ViewManagerView> chosen = SelectedViewTemplate.ToList();

            // On confirm, the templates are already marked and sent, so only the template grid is
            // refreshed.
            if (YesNoDialogOpener(chosen, message))
            {
                RefreshViewTemplate();
            }
        }
        /// <summary>
        /// Duplicate Command of view Manager.
        /// </summary>
        [BindableMethod("DuplicateViewTemplate")]
        public void DuplicateViewTemplate()
        {
            // The grid selection is copied and duplicated with the plain option.
            List<ViewManagerView> chosen = SelectedViewTemplate.ToList();
            DuplicateViews(chosen);
        }
    }
}
