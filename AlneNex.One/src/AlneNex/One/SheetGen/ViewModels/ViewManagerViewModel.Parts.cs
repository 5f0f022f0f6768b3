/*
 * The rest of ViewManagerViewModel: its window, the edit actions that read names and view
 * templates back from the document, the outcome of the sheet set events, and the rows after the
 * document has applied the views: deleted views leave the lists, views that stayed are put back,
 * and the progress shows in the status line.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.SheetGen.Services;
using Support;

namespace AlneNex.One.SheetGen.ViewModels
{
    public partial class ViewManagerViewModel
    {
        /// <summary>
        /// The view manager's window, owner of its dialogs.
        /// </summary>
        public Window View { get; }

        /// <summary>
        /// Renamed rows take back the name the document holds.
        /// </summary>
        public void ReloadViewNames(ObservableCollection<ViewManagerView> views)
        {
            foreach (var view in views.Where(v => v.CurrentState == UpdateStates.NameModified))
            {
                view.ViewName = view.OriginalViewName ?? view.ViewName;
                view.IsModified = false;
                view.CurrentState = UpdateStates.Updated;
            }
            RefreshViews();
            RefreshViewTemplate();
            RefreshCounts();
        }

        /// <summary>
        /// The rows' view templates are read again from their views.
        /// </summary>
        public void ReloadViewTemplates(ObservableCollection<ViewManagerView> views)
        {
            foreach (var view in views.Where(v => v.View != null))
            {
                view.AssignedViewTemplate = view.View.ViewTemplateId;
                var template = view.Parameters.FirstOrDefault(p => p.Parameter != null && p.Parameter.IsViewTemplate());
                template?.SetValue(view.View.get_Parameter(BuiltInParameter.VIEW_TEMPLATE), template.Parameter, view);
            }
            AssociateViewTemplate();
            RefreshViews();
            RefreshViewTemplate();
        }

        /// <summary>
        /// The sets are read again from the document; failures are shown, and a set holding
        /// schedules is noted, since they print apart from the sheets.
        /// </summary>
        private void OnViewSheetSetTaskFinished(ObservableCollection<Report> reports, bool hasSchedules)
        {
            SetViewSets();
            if (reports != null && reports.Count > 0)
            {
                ContainerHolder.SecondaryContainer.GetService<IReportsWindowService>(false)?.ShowWindow(reports);
                return;
            }
            ShowMessage.Show(hasSchedules ? Labels.SheetSetSchedulesInfo : Labels.SheetSetSaved, View, 250d);
        }

        /// <summary>
        /// Trashed rows whose view the document no longer holds leave the lists; the others are
        /// put back as they were before they were trashed.
        /// </summary>
        private void RestoreTrashedViews(bool trashNoChanged)
        {
            foreach (var view in Views.Concat(ViewTemplates).Where(v => v.CurrentState == UpdateStates.ToTrash).ToList())
            {
                if (view.View == null || dbDoc.GetElement(view.MainViewId) == null)
                {
                    Views.Remove(view);
                    ViewTemplates.Remove(view);
                }
                else
                {
                    view.CurrentState = UpdateStates.Updated;
                }
            }
            AssociateViewTemplate();
            RefreshViews();
            RefreshViewTemplate();
        }

        /// <summary>
        /// After a run with failures: copies that were not made leave the lists, and the rows that
        /// stayed pending take the name the document holds.
        /// </summary>
        private void ReloadManagedViews(bool trashNoChanged)
        {
            foreach (var view in Views.Concat(ViewTemplates).Where(v => v.CurrentState == UpdateStates.ToDuplicate || v.CurrentState == UpdateStates.ToAdd).ToList())
            {
                Views.Remove(view);
                ViewTemplates.Remove(view);
            }
            foreach (var view in Views.Concat(ViewTemplates).Where(v => v.View != null && v.CurrentState is UpdateStates.Modified or UpdateStates.NameModified))
            {
                view.ViewName = view.OriginalViewName = view.View.Name;
                view.IsModified = false;
                view.CurrentState = UpdateStates.Updated;
            }
            RestoreTrashedViews(trashNoChanged);
        }

        private void ShowProgress(int progress, string viewName, UpdateStates state)
        {
            StatusText = $"{progress}% {viewName}";
        }
    }
}
