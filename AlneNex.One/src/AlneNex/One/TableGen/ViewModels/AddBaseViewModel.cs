/*
 * Base of the add and update dialogs: the workbook, its worksheets with their ranges (a sheet's
 * first entry is its used range), the chosen sheet and range, the view's name, kind, scale and
 * format, and the errors of each field (INotifyDataErrorInfo). Choosing a sheet picks its used
 * range; choosing a range sets the address the link reads. While NotifyPropertyChanged is on,
 * each change validates its field; the add dialog turns it off and validates when asked to add.
 * A view name must be given, must not start or end with a space or hold \:{}[]|;<>?`~, and must
 * be free among the links and the project's views of its kind. CopyFrom 0 names views after the
 * sheet or range (with the characters a name cannot hold replaced), any other value after the
 * typed name. The links made carry every choice of the dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.UI.Windows;
using AlneNex.One.Commons.ViewModels;
using AlneNex.One.LanguageDictionary;
using AlneNex.One.TableGen.Stuff;
using AlneNex.One.TableGen.TableGen.Init;
using AlneNex.One.TableGen.TableGen.Models;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.TGDatabaseLayer.Enums;
using AlneNex.One.TGDatabaseLayer.TableGenManagers;
using AlneNex.One.Internationalized;
using Autodesk.Revit.DB;

namespace AlneNex.One.TableGen.ViewModels
{
    public abstract class AddBaseViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        /// <summary>
        /// The characters a view name cannot hold (as the shared name check has them).
        /// </summary>
        private const string InvalidCharacters = @"\:{}[]|;<>?`~";

        protected readonly List<SelectedExcel> _existingTables;
        private readonly Dictionary<string, List<string>> _errors = new Dictionary<string, List<string>>();

        private string _filePath;
        private List<WorkSheetNamedRegion> _namedRanges = new List<WorkSheetNamedRegion>();
        private WorkSheetNamedRegion _sheet;
        private NamedRangeInfo _namedRange;
        private string _xlNgdAddress;
        private string _viewName;
        private int _copyFrom;
        private EnumInfo _selectedViewType;
        private SourceTier _selectedTier;
        private bool _isSchedule;
        private int _viewScale = 1;
        private bool _blackAndWhite;
        private bool _isBusy;
        private bool _canGenerate;

        protected AddBaseViewModel() : this(new List<SelectedExcel>())
        {
        }

        protected AddBaseViewModel(List<SelectedExcel> existingTables)
        {
            _existingTables = existingTables ?? new List<SelectedExcel>();
            Tiers = Enum.GetValues(typeof(SourceTier)).Cast<SourceTier>().ToList();
            ViewTypes = Enum.GetValues(typeof(TgViewType)).Cast<TgViewType>()
                .Select(t => new EnumInfo { Id = (int)t, Name = t.ToString(), DisplayName = TableGenInit.GetViewTypeName(t) }).ToList();
            _selectedTier = Tiers[0];
            _selectedViewType = ViewTypes.First(t => t.Id == (int)TgViewType.DraftingView);
            BrowseCommand = new CommandBase(Browse);
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Whether a change of a field validates it at once.
        /// </summary>
        public new bool NotifyPropertyChanged { get; set; } = true;

        public ICommand BrowseCommand { get; }

        public ICommand AddToViewCommand { get; protected set; }

        public ICommand GenerateCommand { get; protected set; }

        /// <summary>
        /// The dialog's OK button: add for the add dialog, generate for the update dialog.
        /// </summary>
        public ICommand OkCommand => AddToViewCommand ?? GenerateCommand;

        public List<SourceTier> Tiers { get; }

        public List<EnumInfo> ViewTypes { get; }

        public bool IsBusy { get => _isBusy; set => Set(ref _isBusy, value); }

        public bool CanGenerate { get => _canGenerate; set => Set(ref _canGenerate, value); }

        public SourceTier SelectedTier { get => _selectedTier; set => Set(ref _selectedTier, value); }

        public EnumInfo SelectedViewType
        {
            get => _selectedViewType;
            set
            {
                Set(ref _selectedViewType, value);
                IsSchedule = value?.Id == (int)TgViewType.Schedule;
            }
        }

        public bool IsSchedule { get => _isSchedule; set => Set(ref _isSchedule, value); }

        public string FilePath { get => _filePath; set => Set(ref _filePath, value); }

        public List<WorkSheetNamedRegion> NamedRanges { get => _namedRanges; set => Set(ref _namedRanges, value); }

        public WorkSheetNamedRegion Sheet
        {
            get => _sheet;
            set
            {
                Set(ref _sheet, value);
                NamedRange = NamedRangeInfo.Empty(value?.NamedRanges);
            }
        }

        public NamedRangeInfo NamedRange
        {
            get => _namedRange;
            set
            {
                Set(ref _namedRange, value);
                XlNgdAddress = Sheet == null ? null
                    : string.IsNullOrEmpty(value?.RangeName) ? Sheet.WorkSheet : $"{Sheet.WorkSheet}!{value.RangeName}";
                OnPropertyChanged(nameof(SelectedViewName));
            }
        }

        public string XlNgdAddress { get => _xlNgdAddress; set => Set(ref _xlNgdAddress, value); }

        public string ViewName { get => _viewName; set => Set(ref _viewName, value); }

        /// <summary>
        /// The typed name the add dialog numbers its views after (the dialogs' one name field).
        /// </summary>
        public string ViewNameString { get => ViewName; set => ViewName = value; }

        /// <summary>
        /// The name the sheet or range gives a view: the range's name, or the sheet's for its used range.
        /// </summary>
        public string SelectedViewName =>
            string.IsNullOrEmpty(NamedRange?.RangeName) ? Sheet?.WorkSheet : NamedRange.DisplayName;

        public int CopyFrom { get => _copyFrom; set => Set(ref _copyFrom, value); }

        public int ViewScale { get => _viewScale; set => Set(ref _viewScale, value); }

        public bool BlackAndWhite { get => _blackAndWhite; set => Set(ref _blackAndWhite, value); }

        public string AddressKey { get; set; }

        public bool GenerateSuppressHeader { get; set; }

        public int SuppressHeaderChoice { get; set; }

        public List<ViewDetailLevel> DetailLevels { get; } = new List<ViewDetailLevel> { ViewDetailLevel.Coarse, ViewDetailLevel.Medium, ViewDetailLevel.Fine };

        public ViewDetailLevel TableDetailLevel { get; set; } = ViewDetailLevel.Medium;

        public ViewDiscipline Discipline { get; set; } = ViewDiscipline.Architectural;

        public bool ReferenceOnly { get; set; }

        public string Comments { get; set; }

        public string Description { get; set; }

        public bool HasErrors => _errors.Any(e => e.Value.Count > 0);

        public IEnumerable GetErrors(string propertyName) =>
            propertyName != null && _errors.TryGetValue(propertyName, out var errors) ? errors : Enumerable.Empty<string>();

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
            if (NotifyPropertyChanged)
                DataValidationCall(propertyName);
        }

        public void AddError(string propertyName, string error)
        {
            if (!_errors.TryGetValue(propertyName, out var errors))
                _errors[propertyName] = errors = new List<string>();
            if (!errors.Contains(error)) errors.Add(error);
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            OnPropertyChanged(nameof(HasErrors));
        }

        /// <summary>
        /// Makes the error the field's only one.
        /// </summary>
        public void SetErrorByFieldName(string propertyName, string error)
        {
            _errors.Remove(propertyName);
            AddError(propertyName, error);
        }

        /// <summary>
        /// Clears the field's errors and validates it again.
        /// </summary>
        public void DataValidationCall(string propertyName)
        {
            if (_errors.Remove(propertyName))
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            DataValidation(propertyName);
            OnPropertyChanged(nameof(HasErrors));
        }

        protected virtual void DataValidation(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(FilePath):
                    if (!FilePath.IsFileExists()) AddError(propertyName, LangDictTG.MsgInvalidFilePath);
                    break;
                case nameof(Sheet):
                    if (Sheet == null) AddError(propertyName, LangDictTG.MsgInvalidSheetName);
                    break;
                case nameof(NamedRange):
                    if (NamedRange == null) AddError(propertyName, LangDictTG.MsgInvalidRegion);
                    break;
                case nameof(ViewName):
                    var error = NameError(ViewName);
                    if (error != null) AddError(propertyName, error);
                    break;
                case nameof(ViewScale):
                    if (ViewScale < 1 || ViewScale > 24000) AddError(propertyName, TableGenStrings.Spreadsheet_scale_is_invalid);
                    break;
            }
        }

        private string NameError(string name)
        {
            if (string.IsNullOrEmpty(name)) return LangDictTG.MsgTableNameInvalid_Null;
            if (name.Trim() != name) return LangDictTG.MsgTableNameInvalid_Space;
            if (ContainsInvalidCharacters(name)) return LangDictTG.MsgContainSpecialCharacters;
            return null;
        }

        /// <summary>
        /// Validates every field once and tells whether the dialog may generate.
        /// </summary>
        protected void Generate()
        {
            foreach (var field in new[] { nameof(FilePath), nameof(Sheet), nameof(NamedRange), nameof(ViewName), nameof(ViewScale) })
                DataValidationCall(field);
            CanGenerate = !HasErrors;
        }

        protected bool CanAdd(Window window) => !IsBusy && IsComplete();

        /// <summary>
        /// Whether the choices make a link: an existing workbook, a sheet and range, a valid name
        /// for the views and scale, and no error left on any field.
        /// </summary>
        protected bool IsComplete()
        {
            var name = AddToViewCommand == null ? ViewName : CopyFrom == 0 ? SelectedViewName : ViewNameString;
            return FilePath.IsFileExists() && Sheet != null && NamedRange != null && ViewScale >= 1 && ViewScale <= 24000
                && NameError(AdjustViewNameAccordingToCopyNameToViewTemplates(name ?? string.Empty)) == null && !HasErrors;
        }

        protected bool ContainsInvalidCharacters(string viewName) => viewName.IndexOfAny(InvalidCharacters.ToCharArray()) >= 0;

        /// <summary>
        /// Trims the name; a name taken from the workbook (CopyFrom 0) has the characters a view
        /// name cannot hold replaced by '_'.
        /// </summary>
        protected string AdjustViewNameAccordingToCopyNameToViewTemplates(string viewName)
        {
            viewName = (viewName ?? string.Empty).Trim();
            if (CopyFrom != 0) return viewName;
            foreach (var invalid in InvalidCharacters)
                viewName = viewName.Replace(invalid, '_');
            return viewName;
        }

        /// <summary>
        /// True when no link and no view of the project has this name for the chosen kind of view.
        /// </summary>
        protected bool IsViewNameUnique(string viewName) =>
            !IsExistingName(viewName) && (SharedViewModel.Document == null || ((ViewType)SelectedViewType.AsInt()).ViewNamed(SharedViewModel.Document, viewName) == null);

        protected bool IsExistingName(string viewName) =>
            _existingTables.Any(t => t.ViewName == viewName && t.ImportTypeId == SelectedViewType.AsInt() && t.UpdateState != UpdateStates.ToTrash);

        protected SelectedExcel GetSelectedExcel(string viewName) => new SelectedExcel
        {
            ViewName = viewName,
            ImportTypeId = SelectedViewType.AsInt(),
            Tier = SelectedTier,
            FilePath = FilePath,
            XlWorkSheetName = Sheet?.WorkSheet,
            XlNamedRange = NamedRange,
            XlNgdAddress = XlNgdAddress,
            XlWorkSheetGuid = XlNgdAddress.AsGuid(),
            AddressKey = NamedRange?.ConfigData ?? Constants.EMPTY,
            ViewScale = ViewScale,
            FormatOptions = new TGDatabaseLayer.FormatOptions { BlackAndWhite = BlackAndWhite },
            GenerateSuppressHeader = GenerateSuppressHeader,
            SuppressHeaderChoice = SuppressHeaderChoice,
            TableDetailLevel = TableDetailLevel,
            Discipline = Discipline,
            ReferenceOnly = ReferenceOnly,
            Comments = Comments,
            Description = Description
        };

        protected SelectedExcel CreateNewTable(string viewName)
        {
            var table = GetSelectedExcel(viewName);
            table.ActionType = ActionTypes.Add;
            return table;
        }

        private void Browse()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "Excel (*.xlsx;*.xlsm)|*.xlsx;*.xlsm" };
            if (dialog.ShowDialog() != true) return;
            try
            {
                SetValues(dialog.FileName);
            }
            catch (IOException)
            {
                ShowMessage.Show(LangDictTG.CannotOpenFile, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Takes the workbook's worksheets and ranges and chooses the first sheet's used range.
        /// </summary>
        protected virtual void SetValues(string filePath)
        {
            var namedRegions = DatabaseManager.LoadNamedRegions(filePath);
            FilePath = filePath;
            NamedRanges = namedRegions.Select(x => new WorkSheetNamedRegion { WorkSheet = x.Key, NamedRanges = x.Value }).ToList();
            Sheet = NamedRanges.FirstOrDefault();
        }

        /// <summary>
        /// The link's worksheet is not in the workbook: the sheet field says so until another is chosen.
        /// </summary>
        protected void ShowWorkSheetMissing(string filePath, Dictionary<string, List<NamedRangeInfo>> namedRegions)
        {
            SetErrorByFieldName(nameof(Sheet), LangDictTG.SelectedWorksheetRegionNotFound);
            CanGenerate = false;
        }
    }
}
