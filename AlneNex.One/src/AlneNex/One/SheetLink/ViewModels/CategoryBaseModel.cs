/*
 * Base of the two tabs of the SheetLink window (schedules and model categories). It holds the
 * entries offered (Items), the parameter picker, the status line and the export choices, and does
 * the work both tabs share: the parameters the chosen entries offer, the series an export writes,
 * the workbook written to a file, to Google Drive or to Morta, the preview, isolating the chosen
 * elements and fitting a section box around them (both through the add-in's external event), a
 * profile read back with its report, and an edited workbook imported back under a progress window
 * with its change report.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Core;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Services.GoogleDrive;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.Morta.UI.Windows;
using AlneNex.One.Morta.ViewModel;
using AlneNex.One.Revit.SectionBox;
using AlneNex.One.Revit.SectionBox.Models;
using AlneNex.One.Revit.SectionBox.Services;
using AlneNex.One.SheetLink.Core;
using AlneNex.One.SheetLink.Models;
using AlneNex.One.SheetLink.UI.Windows;

namespace AlneNex.One.SheetLink.ViewModels
{
    public abstract class CategoryBaseModel : ViewModelBase
    {
        private readonly object _parent;
        private ObservableCollection<ICategoryModel> _items;
        private RevitParametersModel _parametersModel;
        private int _elementFilter;
        private int _exportFiles;
        private string _saveFolder;
        private bool _parameterSelectionStatus;
        private string _parameterStatus;
        private bool _isIsolateEnabled;

        protected CategoryBaseModel(UIDocument uidoc, Window parent, MainWindowModel mainWindowModel = null)
        {
            ActiveDocument = uidoc;
            _parent = parent;
            MainModel = mainWindowModel;
        }

        public UIDocument ActiveDocument { get; }

        public MainWindowModel MainModel { get; }

        public ExportProgress ActiveProgressBar { get; } = new ExportProgress();

        public ObservableCollection<ICategoryModel> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public RevitParametersModel ParametersModel
        {
            get => _parametersModel;
            set => SetProperty(ref _parametersModel, value);
        }

        /// <summary>Which entries are offered (see ElementFilters); changing it lists them again.</summary>
        public int ElementFilter
        {
            get => _elementFilter;
            set
            {
                if (SetProperty(ref _elementFilter, value)) ElementsOptionChanged();
            }
        }

        public int ExportFiles
        {
            get => _exportFiles;
            set => SetProperty(ref _exportFiles, value);
        }

        public string SaveFolder
        {
            get => _saveFolder;
            set => SetProperty(ref _saveFolder, value);
        }

        /// <summary>Set while a profile fills the export choices, rather than the user.</summary>
        public bool IsChangingFromDropDown { get; set; }

        public bool IsProfileLoaded { get; set; }

        public int AlignmentMode { get; set; }

        public bool OnlyVisibleValue { get; set; }

        public bool WriteAsDatabaseSheet { get; set; }

        public bool ParameterSelectionStatus
        {
            get => _parameterSelectionStatus;
            set => SetProperty(ref _parameterSelectionStatus, value);
        }

        public string ParameterStatus
        {
            get => _parameterStatus;
            set => SetProperty(ref _parameterStatus, value);
        }

        public bool IsIsolateEnabled
        {
            get => _isIsolateEnabled;
            set => SetProperty(ref _isIsolateEnabled, value);
        }

        public Window GetCurrentWindow() => (Window)_parent;

        public UIApplication GetApplication() => SheetLinkContext.GetApplication() ?? ActiveDocument?.Application;

        public abstract void SetStatus();

        public abstract void ExportToExcel(IExportOption exportOption);

        public abstract void ExportToDrive(IExportOption exportOption);

        public abstract void ExportToMorta(IExportOption exportOption);

        public abstract void Reset();

        public abstract void EnableIsolateElements();

        public abstract void Isolate();

        public abstract void SectionBox();

        public abstract void CustomDispose();

        /// <summary>
        /// Lists the entries again for the current filter, with none picked: the model categories
        /// of the document, or of the active view only.
        /// </summary>
        public virtual void ElementsOptionChanged()
        {
            Reset();
            var view = ElementFilter == (int)ElementFilters.ActiveViewOnly ? ActiveDocument.ActiveView : null;
            Items = new ObservableCollection<ICategoryModel>(ModelCategoryCollector.Collect(ActiveDocument.Document, view));
            SetElementsCategoryStatus(Items);
        }

        public virtual void OnExportClicked() => ExportSchedule();

        /// <summary>
        /// Asks where the workbook goes and exports the chosen entries there.
        /// </summary>
        public void ExportSchedule()
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = ActiveDocument.Document.Title,
                InitialDirectory = SaveFolder ?? string.Empty,
                DefaultExt = ".xlsx",
                Filter = "Excel (*.xlsx)|*.xlsx",
            };
            if (dialog.ShowDialog(GetCurrentWindow()) != true) return;
            SaveFolder = Path.GetDirectoryName(dialog.FileName);
            ExportToExcel(new ExportOption(dialog.FileName, true, WriteAsDatabaseSheet));
        }

        /// <summary>
        /// Offers the parameters of the chosen entries and updates the status and isolation.
        /// </summary>
        public void SetElementsCategoryStatus(IEnumerable<ICategoryModel> categories)
        {
            var chosen = categories?.Where(c => c != null && c.IsSelected).ToList() ?? new List<ICategoryModel>();
            ParametersModel?.SetParameters(ParameterCollector.For(ActiveDocument.Document, chosen));
            EnableIsolation(chosen);
            if (ParametersModel != null) SetStatus();
        }

        /// <summary>
        /// The series of the entries for the chosen parameters, which become the header (repeated
        /// names numbered).
        /// </summary>
        public List<ExportSeries> GetExportableSeries(List<ICategoryModel> categories)
        {
            ParametersModel.AddSelectedParametersToHeader(ParametersModel.GetSelectedSharedParamGuids());
            ActiveProgressBar.SetMaximum(categories.Count);
            return ExportSeries.Build(categories.OfType<CategoryCollection>(), ParametersModel.Header, ActiveProgressBar.ShowProgress);
        }

        public bool ParameterInputValidationOnImport(List<CategoryCollection> categories, IExportOption exportOption) =>
            categories.Count > 0 && ParametersModel.GetSelectedSharedParamGuids().Count > 0 && !string.IsNullOrEmpty(exportOption.FileLocation());

        public void WriteSelectedData(List<CategoryCollection> categories, IExportOption exportOption)
        {
            if (!ParameterInputValidationOnImport(categories, exportOption)) return;
            var settings = exportOption.ExcelSettings
                ?? ExcelSettingsFactory.Create(GetExportableSeries(categories.Cast<ICategoryModel>().ToList()), false, true);
            if (WorkbookWriter.Write(settings, exportOption.FileLocation()))
            {
                ValidateToExport(exportOption.FileLocation(), exportOption.OpenFileOption());
            }
        }

        /// <summary>
        /// Opens the written workbook, or tells where it was written.
        /// </summary>
        public void ValidateToExport(string filePath, bool openFile)
        {
            if (!File.Exists(filePath)) return;
            if (openFile) System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filePath) { UseShellExecute = true });
            else ShowMessage.Show(string.Format(RevitPublicResources.ExportFinished, filePath), GetCurrentWindow());
        }

        /// <summary>
        /// Writes the workbook (with its mapping) and uploads it to the user's Drive.
        /// </summary>
        public void ExportToDrive(List<CategoryCollection> categories, IExportOption exportOption)
        {
            var series = exportOption.ExportableSeries ?? GetExportableSeries(categories.Cast<ICategoryModel>().ToList());
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SheetLink")).FullName;
            var args = new ExportFilesTaskArgs(new List<string> { Path.Combine(folder, ActiveDocument.Document.Title + ".xlsx") }, true);
            if (!WorkbookWriter.Write(ExcelSettingsFactory.Create(series, false, true), args.FilesPaths[0])) return;
            foreach (var path in args.FilesPaths)
            {
                GoogleDriveManager.Upload(SheetLinkContext.PluginInfo, path, null, true, GoogleDriveManager.WorkbookMimeType);
            }

            ShowMessage.Show(string.Format(RevitPublicResources.ExportFinished, "Google Drive"), GetCurrentWindow());
        }

        /// <summary>
        /// Connects to Morta when the session is not connected yet, then opens the upload window:
        /// for one table, or for several.
        /// </summary>
        public void ExportToMorta(List<CategoryCollection> categories, IExportOption exportOption)
        {
            var series = exportOption.ExportableSeries ?? GetExportableSeries(categories.Cast<ICategoryModel>().ToList());
            var context = UploadContext.Current;
            if (!context.Login.IsConnected && new ConnectToMorta(context.Login) { Owner = GetCurrentWindow() }.ShowDialog() != true) return;
            var factory = new SeriesTableFactory(series);
            Window window = series.Count > 1 ? new MultipleTableUploadUI(context, factory) : new SingleTableUploadUI(context, factory, true);
            window.Owner = GetCurrentWindow();
            window.ShowDialog();
        }

        public void GetPreview(List<CategoryCollection> categories, Delegate showPreview, string text)
        {
            var series = GetExportableSeries(categories.Cast<ICategoryModel>().ToList());
            showPreview?.DynamicInvoke(series, $"{series.Sum(s => s.Elements.Count)} {text}");
        }

        public void EnableIsolation(List<ICategoryModel> categories) =>
            IsIsolateEnabled = categories != null && categories.Any(c => c != null && c.IsSelected);

        public void Isolate(View view, Window owner, List<ElementId> elementIds)
        {
            if (elementIds == null || elementIds.Count == 0) return;
            GenericExternalEventInfo.Raise(app => IsolationService.ProcessIsolation(app.ActiveUIDocument, "SheetLink", elementIds, true));
        }

        /// <summary>
        /// Fits the section box of the 3D view (the active one, else the default one) around the
        /// elements.
        /// </summary>
        public void SetSectionBox(List<Element> elements)
        {
            if (elements == null || elements.Count == 0) return;
            GenericExternalEventInfo.Raise(app =>
            {
                var document = app.ActiveUIDocument.Document;
                var view = app.ActiveUIDocument.ActiveView as View3D
                    ?? new FilteredElementCollector(document).OfClass(typeof(View3D)).Cast<View3D>().FirstOrDefault(v => !v.IsTemplate);
                if (view == null) return;
                try
                {
                    new SectionBoxService(new SectionBoxSettings { SelectedView = view, SelectedElements = elements }, false, null, false).Execute(app);
                }
                catch (SelectionException ex)
                {
                    ExceptionLogger.LogException(app, ex);
                }
            });
        }

        public void ShowReport(List<ProfileReport> reports)
        {
            if (reports == null || reports.Count == 0) return;
            new ReportsWindow(new Morta.ViewModel.ReportsViewModel(reports.Cast<Report>().ToList(), typeof(ProfileReport)), false) { Owner = GetCurrentWindow() }.ShowDialog();
        }

        /// <summary>
        /// The settings of a profile file; a legacy one is reported and gives null.
        /// </summary>
        public Profile.TemplateInfo LoadProfile(Profile.Profile profile)
        {
            var template = profile?.Load();
            if (profile != null && template == null)
            {
                ShowReport(new List<ProfileReport>
                {
                    new ProfileReport { Title = profile.Name, Info = string.Format(RevitPublicResources.LegacyProfileMessage, profile.Name), ReportState = ReportStates.Error },
                });
            }

            return template;
        }

        /// <summary>
        /// Reads an edited workbook back and, through the add-in's external event, writes its
        /// changes under a progress window, then shows what was changed and what was refused.
        /// </summary>
        public void ImportWorkbook(string filePath)
        {
            var document = ActiveDocument.Document;
            var importer = new WorkbookImporter();
            var categories = importer.Read(filePath, document);
            if (importer.Reports.Count == 0 && categories.All(c => c.Changes.Count == 0))
            {
                ShowMessage.Show(RevitPublicResources.NoChangesFound, GetCurrentWindow());
                return;
            }

            var started = DateTime.Now;
            GenericExternalEventInfo.Raise(
                app => new ProgressWindow(new ParameterProgressModel(document, importer, categories)) { Owner = GetCurrentWindow() }.ShowDialog(),
                () =>
                {
                    ExceptionLogger.LogInfo(GetApplication(), importer.Summary.ToImportLog((DateTime.Now - started).TotalMilliseconds, importer.Status));
                    if (importer.Reports.Count == 0) return;
                    new ReportsWindow(new Morta.ViewModel.ReportsViewModel(importer.Reports.Cast<Report>().ToList(), typeof(ReportInfo)), false) { Owner = GetCurrentWindow() }.ShowDialog();
                });
        }

        /// <summary>
        /// Lets go of what the tab held once its window closes.
        /// </summary>
        public void UnregisterEvents()
        {
            Items = null;
            ParametersModel = null;
        }
    }

    /// <summary>
    /// The progress bar of the window's status line.
    /// </summary>
    public class ExportProgress : ViewModelBase
    {
        private int _value;
        private int _maximum = 1;
        private bool _isVisible;

        public int Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public int Maximum
        {
            get => _maximum;
            set => SetProperty(ref _maximum, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public void SetMaximum(int maximum) => Maximum = Math.Max(1, maximum);

        public void ProgressDone(int value) => Value = value;

        public void ShowProgress(int value) => Value = value;
    }
}
