/*
 * Builds the print set lists and saves checked views into Revit view sheet sets. SetViewSets reads
 * the document's ViewSheetSet elements into Sets, the target list, and into ViewSets, which puts a
 * summary row and a per-view row in front for the filter list. SaveSet gathers the checked views
 * into a Revit ViewSet, opens the new-set or add-to-set dialog, and queues a create, update or add
 * event on the external event dispatcher. ViewSetClicked keeps the summary row in step with the
 * checked sets, and the view filter then shows only views inside those sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.Models.Enums;
using AlneNex.One.UIBehaviours.Extensions;
using AlneNex.One.UIBehaviours.Models;
using AlneNex.One.Commons.UI.Windows;
using Support;
using ViewSetStrings = AlneNex.One.SheetGen.Resources.ViewSets;

namespace AlneNex.One.SheetGen.ViewModels
{
    public partial class ViewManagerViewModel
    {
        #region - non-API Properties
        /// <summary>
        /// Document sets in collector order, used as targets by the new-set and add-to-set dialogs.
        /// Unlike ViewSets, this list has no summary or per-view rows.
        /// </summary>
        public ObservableCollection<ViewSheetSetInfo> Sets
        {
            get
            {
                return _sets;
            }
            set
            {
                _sets = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Filter list: index 0 is the summary row and index 1 the per-view row, followed by the
        /// document sets sorted by name. ViewSetClicked and SearchTextFilter skip the first two
        /// rows by position.
        /// </summary>
        public ObservableCollection<ViewSheetSetInfo> ViewSets
        {
            get
            {
                return _viewSets;
            }
            set
            {
                _viewSets = value;
                OnPropertyChanged();
            }
        }

        internal static bool IsAccessingPrintManager
        {
            get
            {
                return _isAccessingPrintManager;
            }
            private set
            {
                _isAccessingPrintManager = value;
            }
        }

        #endregion

        #region Options Properties

        public ObservableCollection<BatchAction> SaveSetOptions
        {
            get
            {
                return _saveSetOptions;
            }
            set
            {
                _saveSetOptions = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// SaveSet compares this option's Key with the New and AddToSet enum strings, and ignores
        /// entries marked as headers.
        /// </summary>
        public BatchAction SelectedSetOption
        {
            get
            {
                return _selectedSetOption;
            }
            set
            {
                _selectedSetOption = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Target of the add-to-set dialog, which uses this view model as its DataContext. It
        /// starts as the first document set, or null when there are none.
        /// </summary>
        public ViewSheetSetInfo SelectedSetToAddTo
        {
            get
            {
                return _selectedSetToAddTo;
            }
            set
            {
                _selectedSetToAddTo = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Index 0 means no action: SaveSet returns at once for it and sets the index back to 0
        /// when it finishes.
        /// </summary>
        public int SelectedSetActionIndex
        {
            get
            {
                return _selectedSetActionIndex;
            }
            set
            {
                _selectedSetActionIndex = value;
                OnPropertyChanged();
            }
        }
        public int SelectedSetIndex
        {
            get
            {
                return _selectedSetIndex;
            }
            set
            {
                _selectedSetIndex = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Edit Properties
        /// <summary>
        /// Shared by the view and the template edit dropdowns. Both selected actions start at its
        /// first entry, and the template handler resets to that entry after each pick.
        /// </summary>
        public IList<BatchAction> EditActions
        {
            get
            {
                return _editActions;
            }
            set
            {
                _editActions = value;
                OnPropertyChanged();
            }
        }
        public BatchAction EditSelectedAction
        {
            get
            {
                return _editSelectedAction;
            }
            set
            {
                _editSelectedAction = value;
                OnPropertyChanged();
            }
        }
        public BatchAction EditTemplateSelectedAction
        {
            get
            {
                return _editTemplateSelectedAction;
            }
            set
            {
                _editTemplateSelectedAction = value;
                OnPropertyChanged();
            }
        }
        public int EditSelectedActionIndex
        {
            get
            {
                return _editSelectedActionIndex;
            }
            set
            {
                _editSelectedActionIndex = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Intitializors
        private void SetViewSets()
        {
            IsAccessingPrintManager = true;
            IsAccessingPrintManager = false;
            // Each wrapper keeps the set's name and element. ViewSets is built from these same
            // objects, so a checked flag set through one list shows in the other.
            var vss = ViewCacheFilters.GetElements<ViewSheetSet>(dbDoc).Select(n => new ViewSheetSetInfo(n.Name, n));
            Sets = new ObservableCollection<ViewSheetSetInfo>(vss);
            SelectedSetToAddTo = Sets.FirstOrDefault();

            // Options come from Functions.GetSaveSetOptions; the first entry is selected and the
            // action index starts at 0, the no-action value.
            _saveSetOptions = new ObservableCollection<BatchAction>(Functions.GetSaveSetOptions());
            _selectedSetOption = _saveSetOptions.First();
            _selectedSetActionIndex = 0;

            List<ViewSheetSetInfo> sets = Sets.ToList();

            sets = sets.OrderBy(n => n.Name).ToList();

            // The summary row has no element; ViewSetClicked rewrites its name to None, PerView, a
            // set name or Multiple, depending on what is checked.
            var noneSet = new ViewSheetSetInfo(ViewSetStrings.None, null);
            noneSet.IsChecked = false;
            noneSet.IsHidden = false;
            sets.Insert(0, noneSet);

            // The per-view row has no element either; ViewSetClicked finds it by its position at
            // index 1.
            var perViewSet = new ViewSheetSetInfo(ViewSetStrings.PerView, null);
            perViewSet.IsChecked = false;
            sets.Insert(1, perViewSet);

            ViewSets = new ObservableCollection<ViewSheetSetInfo>(sets);
        }
        #endregion

        #region Sets Commands
        /// <summary>
        /// Default Command for SaveSetCommand in Sets Button.
        /// </summary>
        [BindableMethod("SaveSet")]
        public void SaveSet()
        {
            // Index 0 or a header option means there is nothing to do; the index is not reset on
            // this path.
            if (SelectedSetActionIndex <= 0 || SelectedSetOption?.IsGroupHeader() == true)
            {
                return;
            }

            // The print manager is read once and kept in the field. If reading it throws, the user
            // is told it is occupied and the method returns without resetting the action index.
            if (printManager == null)
            {
                try
                {
                    printManager = dbDoc.PrintManager;
                }
                catch (Exception)
                {
                    ShowMessage.Show(Resources.StringsCommon.PrintManagerOccupied, View, 400d);
                    return;
                }
            }

            if (Views.Any(x => x.IsChecked))
            {
                bool hasSchedules = false;
                var views = new ViewSet();
                // Views are taken from the full Views collection by checked state, not from the
                // filtered grid, so checked rows hidden by a filter are included. Ids that no
                // longer resolve to a View are skipped.
                foreach (var view in Views.Where(n => n.IsChecked))
                {
                    var revitView = dbDoc.GetElement(new ElementId(view.Id)) as Autodesk.Revit.DB.View;
                    if (revitView is null) continue;
                    views.Insert(revitView);

                    // Any schedule, column schedule or panel schedule sets the flag, which is
                    // passed on to OnViewSheetSetTaskFinished.
                    if (revitView.ViewType == ViewType.Schedule || revitView.ViewType == ViewType.ColumnSchedule || revitView.ViewType == ViewType.PanelSchedule)
                    {
                        hasSchedules = true;
                    }
                }
                string actionName = SelectedSetOption?.ActionName;

                if (actionName == Resources.Enums.ViewSets.New)
                {
                    var newViewSetDialog = ContainerHolder.SecondaryContainer.GetService<INewViewSheetSet>(false);
                    newViewSetDialog.Owner = View;
                    // The dialog gets the existing sets. Its SetName and SelectedSetOption decide
                    // below whether a new set is created or an existing set of that name is
                    // updated.
                    newViewSetDialog.Sets = Sets;
                    bool? r = newViewSetDialog.ShowDialog();
                    if (r is true)
                    {
                        // PrintRange.Select makes the print settings use a chosen set of views,
                        // and the current view sheet set is then pointed at that set.
                        printManager.PrintRange = PrintRange.Select;
                        ViewSheetSetting viewSheetSettings = printManager.ViewSheetSetting;

                        if (newViewSetDialog.Mode == SavingMode.Save)
                        {
                            // For a new set, the views go into the in-session set first; the
                            // create event then receives SetName and this setting.
                            viewSheetSettings.CurrentViewSheetSet = viewSheetSettings.InSession;
                            viewSheetSettings.CurrentViewSheetSet.Views = views;

                            // The event does not run here: AddHandler registers it and Raise asks
                            // Revit to run it later in an API context, so the result only arrives
                            // through TaskFinished.
                            CreateViewSheetSetEvent createEvent = new CreateViewSheetSetEvent
                            {
                                Name = newViewSetDialog.NewName,
                                Setting = viewSheetSettings
                            };
                            createEvent.TaskFinished += reports => OnViewSheetSetTaskFinished(reports, hasSchedules);
                            ExternalEventDispatcher.Instance.AddHandler(createEvent);
                            ExternalEventRequest request = ExternalEventDispatcher.ExternalEvent.Raise();
                        }
                        else
                        {
                            // Looks up the existing set by exact name; if no set matches, null is
                            // passed as the current set and to the update event.
                            ViewSheetSet viewSheetSet = ViewCacheFilters.GetElements<ViewSheetSet>(dbDoc)
                                .FirstOrDefault(x => x.Name == newViewSetDialog.NewName);
                            viewSheetSettings.CurrentViewSheetSet = viewSheetSet;

                            UpdateViewSheetSetEvent updateEvent = new UpdateViewSheetSetEvent
                            {
                                Name = newViewSetDialog.NewName,
                                Set = views,
                                VSSet = viewSheetSet,
                                Setting = viewSheetSettings
                            };
                            updateEvent.TaskFinished += reports => OnViewSheetSetTaskFinished(reports, hasSchedules);
                            ExternalEventDispatcher.Instance.AddHandler(updateEvent);
                            ExternalEventRequest request = ExternalEventDispatcher.ExternalEvent.Raise();
                        }
                    }
                }
                else if (actionName == Resources.Enums.ViewSets.AddToSet)
                {
                    // Adding to a set needs at least one document set; otherwise a warning is
                    // shown.
                    if (Sets is not null && Sets.Count > 0)
                    {
                        var dialog = ContainerHolder.SecondaryContainer.GetService<IAddToViewSheetSetWindow>(false);
                        dialog.Owner = View;
                        // With this view model as DataContext, the dialog's choice lands in
                        // SelectedSetToAddTo and its confirm button calls AddToSet.
                        dialog.DataContext = this;
                        bool? r = dialog.ShowDialog();
                        if (r is true)
                        {
                            printManager.PrintRange = PrintRange.Select;
                            ViewSheetSetting viewSheetSetting = printManager.ViewSheetSetting;

                            AddToViewSheetSetEvent addEvent = new AddToViewSheetSetEvent
                            {
                                Name = SelectedSetToAddTo.Name,
                                Set = views,
                                Setting = viewSheetSetting
                            };
                            addEvent.TaskFinished += reports => OnViewSheetSetTaskFinished(reports, hasSchedules);
                            ExternalEventDispatcher.Instance.AddHandler(addEvent);
                            ExternalEventRequest request = ExternalEventDispatcher.ExternalEvent.Raise();
                        }
                    }
                    else
                    {
                        ShowMessage.Show(Resources.StringsCommon.NoViewSheetSetsWarning, View, 250d);
                    }
                }
            }
            else
            {
                // Reached when no view is checked, for either action.
                ShowMessage.Show(Resources.NoViewSelectedWarning, View, 250d);
            }
            // Back to 0, the value that the guard at the top treats as no action.
            SelectedSetActionIndex = 0;
        }
        /// <summary>
        /// For Add To Set Window Confirm Button
        /// </summary>
        /// <param name="wnd"></param>
        [BindableMethod("AddToSet")]
        public void AddToSet(Window wnd)
        {
            // Setting DialogResult on a window shown with ShowDialog ends the dialog, and
            // ShowDialog returns true.
            wnd.DialogResult = true;
            wnd.Close();
        }

        /// <summary>
        /// Keeps the summary row of the view sets list in line with the clicked set.
        /// </summary>
        /// <param name="set"></param>
        [BindableMethod("ViewSetClicked")]
        public void ViewSetClicked(ViewSheetSetInfo set)
        {
            if (set != null)
            {
                var firstItem = ViewSets.First();
                var perViewItem = ViewSets.Skip(1).First();
                // Clicking the per-view row leaves only that row checked and unchecks every
                // document set; clicking any other row unchecks the per-view row.
                if (set == perViewItem)
                {
                    ViewSets.ToList().ForEach(x => x.IsChecked = x == set);
                }
                else
                {
                    perViewItem.IsChecked = false;
                }
                // Counts the checked document sets, skipping the summary and per-view rows.
                var typedSets = ViewSets.Skip(2).Count(p => p.IsChecked);

                // Example: with nothing checked and the per-view row off, the summary row reads
                // None and is unchecked; with the per-view row on, it reads PerView and is
                // checked.
                if (typedSets == 0)
                {
                    if (perViewItem.IsChecked)
                    {
                        firstItem.Name = ViewSetStrings.PerView; // Set that display V in Sets DataGrid
                        perViewItem.IsChecked = true;
                        firstItem.IsChecked = true;
                    }
                    else
                    {
                        firstItem.Name = ViewSetStrings.None;
                        firstItem.IsChecked = false;
                    }
                }

                // Example with three document sets: one checked shows that set's name, all three
                // checked show PerView and check the per-view row, and two checked show Multiple.
                // The single-set test comes first, so with only one document set, checking it
                // shows the set's name.
                if (ViewSets.Count > 2)
                {
                    if (typedSets == 1)
                    {
                        firstItem.Name = ViewSets.Skip(2).First(p => p.IsChecked).Name;
                        firstItem.IsChecked = true;
                    }
                    else if (typedSets == ViewSets.Count - 2)
                    {
                        firstItem.Name = ViewSetStrings.PerView;
                        perViewItem.IsChecked = true;
                        firstItem.IsChecked = true;
                    }
                    else if (typedSets > 1)
                    {
                        firstItem.Name = ViewSetStrings.Multiple;
                        firstItem.IsChecked = true;
                    }
                }
            }
            // Setting SelectedCount recomputes the counters. RefreshViews then re-runs
            // SearchTextFilter, which keeps only views listed in a checked document set.
            SelectedCount = 0;
            this.RefreshViews();
        }
        #endregion
    }
}
