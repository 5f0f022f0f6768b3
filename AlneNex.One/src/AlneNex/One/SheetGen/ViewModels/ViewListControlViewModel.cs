/*
 * Backs a sheet list grid: sheets come from a shared sheet collection through one filtered, sorted
 * collection view, and the columns are rebuilt from the views of a sheet template. The filter
 * combines change state, the selected template, case-sensitive search text and the visible sheet
 * sets, and the bound methods below refresh the list after each of those changes. The selected
 * template decides which column layout is built, so the templates must be filled before the
 * columns are built. Export writes the currently filtered rows, and the view manager window is
 * tracked in a static field so that only one exists across instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Models;
using AlneNex.One.SheetGen.ViewModels.Base;
using System.ComponentModel;
using Microsoft.Win32;
using AlneNex.One.SheetGen.Models;
using AlneNex.One.SheetGen.DI.Interfaces;
using AlneNex.One.SheetGen.Models.Interfaces;
using AlneNex.One.SheetGen.Messaging;
using AlneNex.One.UIBehaviours.Extensions;
using System.Windows.Input;
using Support;
using AddInEntryPoint = AlneNex.One.SheetGen.EntryPoint.AddInEntryPoint;
using UserControl = System.Windows.Controls.UserControl;
using IDocumentHandler = AlneNex.One.SheetGen.Controls.IDocumentHandler;

namespace AlneNex.One.SheetGen.ViewModels
{
    public class ViewListControlViewModel : ControlViewModel, IContainingSearchableDataGrid
    {
        /// <summary>
        /// Rebuilt by PopulateTemplates; the project tracker entry is always at index 0.
        /// </summary>
        private ObservableCollection<SelectionTemplate> templates;
        private SelectionTemplate selectedTemplate;
        private bool viewManagerButtonEnabled;
        private ICollectionView sheetsView;
        /// <summary>
        /// Static, so every instance of this view model sees the same open view manager window.
        /// </summary>
        private static IViewManager currentViewManagerWindow;

        public ViewListControlViewModel(Window mainWindow)
        {
            MainWindow = mainWindow;
            // Columns announced through the aggregator are appended to the current set;
            // UpdateColumns replaces the whole collection later, which drops them again.
            EventAggregator.Instance.Subscribe<DataGridTemplateColumn>(this, OnSpStateBooleanAdded, Context.SpBooleanAdded);
            Init();
        }

        private void OnSpStateBooleanAdded(DataGridTemplateColumn obj)
        {
            Columns.Add(obj);
        }


        public ObservableCollection<SelectionTemplate> Templates
        {
            get => templates;

            set
            {
                templates = value;
                OnPropertyChanged();
            }
        }

        public ICollectionView SheetsView
        {
            get => sheetsView;
            set
            {
                sheetsView = value;
                base.OnPropertyChanged(() => SheetsView);
            }
        }

        public bool ViewManagerButtonEnabled
        {

            get => viewManagerButtonEnabled;
            set
            {
                viewManagerButtonEnabled = value;
                OnPropertyChanged();
            }
        }

        public SelectionTemplate SelectedTemplate
        {
            get => selectedTemplate;
            set
            {

                selectedTemplate = value;
                OnPropertyChanged();
            }
        }

        internal static IViewManager CurrentViewManagerWindow
        {
            get => currentViewManagerWindow;
            set => currentViewManagerWindow = value;
        }

        /// <summary>
        /// A new command object is created on every read of the property.
        /// </summary>
        public CommandBase OpenViewManagerCommand => new CommandBase(OpenViewManager);

        /// <summary>
        /// The order matters: PopulateTemplates must set SelectedTemplate before
        /// OnSelectedTemplateChanged reads its Title, and the filter and sorts are attached before
        /// the first refresh so that the first pass is already filtered and ordered by number, then
        /// name.
        /// </summary>
        private void Init()
        {
            ErrReporter.LogSoftware(AddInEntryPoint.UiControl);
            ViewManagerButtonEnabled = true;
            SheetsView = CollectionViewSource.GetDefaultView(SheetHelper.Sheets);
            SheetsView.Filter += SearchTextFilter;

            SheetsView.SortDescriptions.Add(new SortDescription("SheetNumber", ListSortDirection.Ascending));

            SheetsView.SortDescriptions.Add(new SortDescription("SheetName", ListSortDirection.Ascending));



            PopulateTemplates();
            OnSelectedTemplateChanged();
            OnViewListRefresh();
            ErrReporter.LogSoftwareEnd(AddInEntryPoint.UiControl);
        }

        /// <summary>
        /// A sheet passes four checks in turn, and any check that fails hides it: change state,
        /// template, search text and sheet set. An exception in the first two checks is reported,
        /// and the value of show at that moment is kept.
        /// </summary>
        public bool SearchTextFilter(object o)
        {
            var sheetInfo = (SheetInfo)o;

            var show = true;
            try
            {
                // When existing sheets are not shown, only sheets whose state is Modified or Added
                // pass; all other states are hidden.
                if (!DocData.RevitFile.ShowExistingSheets)
                {
                    switch (sheetInfo.UpdateState)
                    {
                        case UpdateStates.Modified:
                        case UpdateStates.Added:
                            break;
                        default:
                            show = false;
                            break;
                    }
                }

                if (show)
                {
                    if (SelectedTemplate != null)
                    {
                        // The project tracker entry matches every template; any other entry needs
                        // the same Guid as the sheet's template.
                        if (SelectedTemplate.Title != ProjectTrackerHelper.ProjectTrackerTemplateTitle)
                        {
                            if (SelectedTemplate.Guid != sheetInfo.Template.Guid)
                            {
                                show = false;
                            }
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                ErrReporter.ReportError(AddInEntryPoint.UiControl, ex);
            }

            if (show)
            {
                // The Contains calls are ordinal and case-sensitive, so "A1" does not match
                // "a101". A null or empty search text skips this check.
                if (!String.IsNullOrEmpty(TxtSearch))
                {
                    if (sheetInfo.SheetNumber.Contains(TxtSearch) || sheetInfo.SheetName.Contains(TxtSearch) || Any(sheetInfo, TxtSearch))
                    {
                        show = true;
                    }
                    else
                        show = false;
                }

            }



            if (show)
            {
                if (DocData.RevitFile.SelectedSheetSet != null)
                {
                    // The first two entries of the set list are always skipped. If no remaining
                    // set is visible, the set check is skipped. Otherwise the sheet shows when its
                    // Id is among the element ids of any visible set, so with sets {5, 9} and
                    // {12}, sheet 9 shows and sheet 7 is hidden.
                    var views = DocData.RevitFile.SelectedSheetSet.Skip(2).Where(x => x.IsVisible).ToList();
                    if (views.Count > 0)
                        show = views.Any(v => v.Items.Select(item => item.Element.Id.Value).Contains(sheetInfo.Id));
                }
            }

            return show;
        }

        /// <summary>
        /// Returns true on the first placed view whose name or title contains the text; views whose
        /// name is a single space are passed over.
        /// </summary>
        private static bool Any(SheetInfo sheetInfo, string searchText)
        {
            foreach (var viewInfo in sheetInfo.Views)
            {
                if (viewInfo.CurrentView.Name != " ")
                {
                    if (viewInfo.CurrentView.Name.Contains(searchText) || viewInfo.CurrentView.Title.Contains(searchText))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        [BindableMethod("RefreshSheets")]
        public override void RefreshSheets()
        {
            // Regenerates the shared sheet list; SheetsView reads from it, so the grid follows.
            SheetHelper.GenerateSheetList(DocData.RevitFile, TxtSearch);
        }

        [BindableMethod("SearchTextChanged")]
        public void SearchTextChanged()
        {
            // The search text is copied from the document data first so that both the regeneration
            // and the filter use the new value.
            TxtSearch = DocData.RevitFile.SearchText;
            SheetHelper.GenerateSheetList(DocData.RevitFile, TxtSearch);
        }
        public override void Export()
        {
            ErrReporter.LogSoftware(AddInEntryPoint.UiControl);

            // Reads through the view, so only the sheets that pass the filter are exported, in the
            // current sort order.
            var allSheets = SheetsView.Cast<SheetInfo>().ToList();

            if (allSheets.Any())
            {
                var sv = _doc.Title + " Sheets Views";

                var dlg = new Microsoft.Win32.SaveFileDialog
                {
                    FileName = sv,
                    RestoreDirectory = true,
                    InitialDirectory =  SettingsGs.SettingsManager.GetExportFile(Parameters.AppConfigFileName).GetExportFolder() ?? Utils.DefaultExportPath
                };

                dlg.Filter = "Macro Enabled Excel Files (.xlsm)|*.xlsm";


                var result = dlg.ShowDialog();
                if (result == true)
                {
                    var views = new List<string>();
                    int c=0;
                    // The columns hold the view columns, so every header from index 0 on is
                    // exported as a view name; with five columns, the headers at indexes 0 to 4
                    // are sent.
                    while (c< Columns.Count)
                    {
                        views.Add(Columns[c].Header.ToString());
                        c++;
                    }


                    // The chosen folder is stored only after the dialog is confirmed, and before
                    // writing, so it is kept even when the write fails.
                    SettingsGs.SettingsManager.GetExportFile(Parameters.AppConfigFileName).SetExportFolder(Path.GetDirectoryName(dlg.FileName));


                    // On failure the out error text is shown in a message box; on success a modal
                    // dialog shows the file path.
                    if (ExcelHelper.WriteSheetsToExcel(allSheets, views, dlg.FileName, out string error))
                    {
                        var impEndedPage = ContainerHolder.SecondaryContainer.GetService<IExportFinished>(false);
                        impEndedPage.UpdatePath(dlg.FileName);
                        impEndedPage.UpdateSuccessMessage(Translator.FinishedGenerating);
                        impEndedPage.Owner = MainWindow;
                        var rslt = impEndedPage.ShowDialog();

                    }
                    else
                    {
                        MessageBoxHelper.Show(error, MainWindow, 260);
                    }
                }
            }
            else
            {
                MessageBoxHelper.Show(Translator.MessageNoSheetsAreDisplayed, MainWindow, 250);
            }

            ErrReporter.LogSoftwareEnd(AddInEntryPoint.UiControl);
        }

        [BindableMethod("DuplicateSheet")]
        public void DuplicateSheet()
        {
            // One selected sheet opens the single duplicate window with that sheet; several open
            // the bulk window with all of them. With no selection nothing happens.
            if (SelectedItems.Count == 1)
            {
                var duplicateSheetBulk = ContainerHolder.SecondaryContainer.GetService<IDuplicateSheet>(false);
                duplicateSheetBulk.SheetInfo = SelectedItems.LastOrDefault();
                duplicateSheetBulk.OnDocumentRefresh = OnSheetRefresh;
                duplicateSheetBulk.Show();
            }
            else if (SelectedItems.Count > 1)
            {
                var duplicateSheetBulk = ContainerHolder.SecondaryContainer.GetService<IDuplicateSheetBulk>(false);
                duplicateSheetBulk.Sheets = SelectedItems.ToList();
                duplicateSheetBulk.OnDocumentRefresh = OnBulkSheetRefresh;
                duplicateSheetBulk.Show();
            }

        }

        /// <summary>
        /// Errors are reported and not rethrown; on error the refresh and the end log entry are
        /// skipped.
        /// </summary>
        public override void Import()
        {
            try
            {
                ErrReporter.LogSoftware(AddInEntryPoint.UiControl);
                ImportWin.Show();
                OnViewListRefresh();
                ErrReporter.LogSoftwareEnd(AddInEntryPoint.UiControl);
            }
            catch (Exception ex)
            {
                ErrReporter.ReportError(AddInEntryPoint.UiControl, ex);
            }
        }

        [BindableMethod("SelectedTemplateChanged")]
        public void SelectedTemplateChanged()
        {
            // OnSelectedTemplateChanged reads SelectedTemplate.Title, so the columns are rebuilt
            // only when a template is selected; the list is refiltered in either case.
            if (SelectedTemplate != null)
            {
                OnSelectedTemplateChanged();
            }

            OnViewListRefresh();
        }

        [BindableMethod("CheckShowExistingSheets")]
        public void CheckShowExistingSheets()
        {
            // The templates are rebuilt first; PopulateTemplates keeps the previous selection when
            // its Guid is still in the new list. The columns and the list then follow the selection.
            PopulateTemplates();
            SelectedTemplateChanged();
        }

        [BindableMethod("ViewSetClicked")]
        public void ViewSetClicked(ViewSheetSetInfo set)
        {
            ViewSetHelper.FilterSheetsBySet(DocData.RevitFile, set);
        }

        /// <summary>
        /// Requires a non-null SelectedTemplate. For the project tracker entry, the columns come
        /// from the template of the sheet with the most placed views, found by sorting on view
        /// count and taking the last item. With no sheets, the columns stay as they are.
        /// </summary>
        private void OnSelectedTemplateChanged()
        {
            if (SelectedTemplate.Title == ProjectTrackerHelper.ProjectTrackerTemplateTitle)
            {
                var templateSheets = SheetHelper.Sheets.ToList();
                templateSheets.Sort((a, b) => a.Views.Count.CompareTo(b.Views.Count));
                if (templateSheets.Count > 0)
                {
                    var lastTemplate = templateSheets.LastOrDefault().Template;
                    UpdateColumns(lastTemplate);
                }

                return;
            }

            var activeTemplate = SelectedTemplate;
                UpdateColumns(TemplateHelper.GetSheetTemplateById(activeTemplate));
        }

        [BindableMethod("OnKeyDown")]
        public void OnKeyDown(object sender, KeyEventArgs args)
        {
            // Marking key events from a data grid as handled stops them from routing any further.
            if (sender is DataGrid)
            {
                args.Handled = true;
            }
        }

        private void OpenViewManager()
        {
            ErrReporter.LogSoftware(AddInEntryPoint.UiControl);
            // Only one view manager exists at a time: a missing one is created, and an existing
            // one is brought to the front. The button stays disabled until the window's close
            // callback turns it on again.
            if (CurrentViewManagerWindow == null)
            {
                var viewManager = ContainerHolder.SecondaryContainer.GetService<IViewManager>(false);
                viewManager.IsWindow = true;
                ViewManagerButtonEnabled = false;
                viewManager.Owner = MainWindow;
                viewManager.IsReOpenable = true;
                viewManager.OnWindowClosed = OnViewManagerWindowClosed;
                viewManager.Show();
                
                Utils.SetRevitMainWindowAsOwner(CurrentViewManagerWindow);
            }
            else
            {
                WindowHandler.ActivateWindow(CurrentViewManagerWindow.Handle);
            }
            ErrReporter.LogSoftwareEnd(AddInEntryPoint.UiControl);
        }
        /// <summary>
        /// Rebuilds the template list from a factory list picked by ShowExistingSheets, with the
        /// project tracker entry first. It then selects the entry whose Guid matches the previous
        /// selection, or the first entry when none matches or nothing was selected, which starts at
        /// Guid 0.
        /// </summary>
        public void PopulateTemplates()
        {
            List<SelectionTemplate> selectedTemplates;

            selectedTemplates = DocData.RevitFile.ShowExistingSheets ? SelectionTemplate.GetFactoryMetric() : SelectionTemplate.GetFactoryImperial();

            var projectTrackerTemplate = new SelectionTemplate
            {
                Title = ProjectTrackerHelper.ProjectTrackerTemplateTitle,
                SelectedHeaderFooterId = 0
            };

            selectedTemplates.Insert(0, projectTrackerTemplate);

            var activeTemplate = 0L;


            Templates = new ObservableCollection<SelectionTemplate>(selectedTemplates);

            if (SelectedTemplate != null)
            {
                activeTemplate = SelectedTemplate.Guid;
            }

            if (Templates.Count > 0)
            {
                foreach (var template in Templates)
                {
                    if (template.Guid == activeTemplate)
                    {
                        SelectedTemplate = template;
                        return;
                    }
                }

                SelectedTemplate = Templates.FirstOrDefault();
            }
        }

        /// <summary>
        /// Builds one column per view slot of the template. Column i binds two-way to Views[i],
        /// sorts by that view's name and gets the header for id i + 1, so slot 0 gets the header
        /// for 1. The visibility of each column is bound to Data.SheetsView.
        /// </summary>
        private void UpdateColumns(SheetTemplate sheetTemplate)
        {
            var i = 0;
            var columns = new ObservableCollection<DataGridColumn>();
            foreach (var template in sheetTemplate.Views)
            {
                var binding = new Binding($"Views[{i}]")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    Mode = BindingMode.TwoWay
                };
                var visibilityConverterBinding = new Binding("Data.SheetsView")
                {
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                var column = new CustomBoundColumn
                {
                    SortMemberPath = $"Views[{i}].CurrentView.Name",
                    Header = SheetTemplate.GetStringFromId(i + 1),
                    CellTemplateName = "ViewColumnCellTemplate",
                    CellStyleName = "ViewCellStyle",
                    HeadersColumn = i,
                    Width = new DataGridLength(1.1, DataGridLengthUnitType.SizeToCells),
                    Binding = binding,
                    MaxWidth = 300
                };
                BindingOperations.SetBinding(column, DataGridColumn.VisibilityProperty, visibilityConverterBinding);

                columns.Add(column);
                i++;
            }

            // The new collection replaces the old one in a single assignment, so any columns added
            // earlier are discarded.
            Columns = columns;
        }

        /// <summary>
        /// Called by the single duplicate window after it changes the document, so the grid shows
        /// the new sheet.
        /// </summary>
        private void OnSheetRefresh()
        {
            OnViewListRefresh();
        }

        /// <summary>
        /// Called by the bulk duplicate window after it changes the document.
        /// </summary>
        private void OnBulkSheetRefresh()
        {
            OnViewListRefresh();
        }

        /// <summary>
        /// Turns the button back on so the view manager can be opened again after its window
        /// closes.
        /// </summary>
        private void OnViewManagerWindowClosed(object sender, EventArgs e)
        {
            ViewManagerButtonEnabled = true;
        }

    }
}
