/*
 * The one place that knows which parameters the sheet manager offers and shows: every sheet and
 * project information parameter of the document, the visible and hidden sheet columns, the pinned
 * placeholder columns and the revision columns. The lists are read from the current document on
 * first use; view models read and change them for the rest of the session.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen.Data;

namespace AlneNex.One.SheetGen.Services;

/// <summary>
/// Which of a sheet kind's parameters a caller asks for: the columns in use, the others, or all.
/// </summary>
public enum SetActionType
{
    Used,
    Available,
    All
}

public class ParametersManagerService
{
    private static ParametersManagerService _instance;
    private bool _isLoaded;

    private List<SelectionParameter> _allParameters = new();
    private List<SelectionParameter> _visibleSheetParameters = new();
    private List<SelectionParameter> _hiddenSheetParameters = new();
    private List<SelectionParameter> _pinnedParameters = new();
    private List<SelectionParameter> _unpinnedParameters = new();
    private bool _viewParametersLoaded;
    private List<SelectionParameter> _selectedParameters = new();
    private List<SelectionParameter> _availableParameters = new();

    public static ParametersManagerService Instance => _instance ??= new ParametersManagerService();

    /// <summary>
    /// Drops the lists, so the next use reads them from the current document again.
    /// </summary>
    public static void Reset()
    {
        _instance = null;
    }

    /// <summary>
    /// Every sheet and project information parameter the document offers.
    /// </summary>
    public List<SelectionParameter> AllParameters
    {
        get { EnsureLoaded(); return _allParameters; }
    }

    /// <summary>
    /// The sheet parameters a column can show: all but the project information ones.
    /// </summary>
    public List<SelectionParameter> SheetParameters => AllParameters.Where(p => p.Type != SelectionParameterType.ProjectInformation).ToList();

    public List<SelectionParameter> VisibleSheetParameters
    {
        get { EnsureLoaded(); return _visibleSheetParameters; }
    }

    public List<SelectionParameter> HiddenSheetParameters
    {
        get { EnsureLoaded(); return _hiddenSheetParameters; }
    }

    public List<SelectionParameter> PinnedParameters
    {
        get { EnsureLoaded(); return _pinnedParameters; }
    }

    public List<SelectionParameter> UnpinnedParameters
    {
        get { EnsureLoaded(); return _unpinnedParameters; }
    }

    /// <summary>
    /// Parameters made up by the tool rather than read from the document; none are.
    /// </summary>
    public List<SelectionParameter> GeneratedExistingSheetParameters { get; } = new();

    public List<SelectionParameter> GeneratedSheetPlaceholderParameters { get; } = new();

    public List<SelectionParameter> GetAllExistingSheetParameters() => SheetParameters;

    public List<SelectionParameter> GetAllSheetPlaceholderParameters() => PinnedParameters.Concat(UnpinnedParameters).ToList();

    /// <summary>
    /// The parameters of a sheet kind: sheet rows use the visible and hidden columns, placeholder
    /// rows the pinned and unpinned ones.
    /// </summary>
    public List<SelectionParameter> GetParametersForInstanceType<T>(SetActionType action)
    {
        bool placeholders = typeof(T) == typeof(PlaceholderSheet);
        var used = placeholders ? PinnedParameters : VisibleSheetParameters;
        var available = placeholders ? UnpinnedParameters : HiddenSheetParameters;
        return action switch
        {
            SetActionType.Used => used.ToList(),
            SetActionType.Available => available.ToList(),
            _ => used.Concat(available).ToList()
        };
    }

    /// <summary>
    /// The parameters dialogs write the chosen columns back: the sheet grid's visible and hidden
    /// columns, the placeholder grid's pinned and unpinned ones.
    /// </summary>
    public void SetSheetSetActiveParameters(IEnumerable<SelectionParameter> parameters)
    {
        _visibleSheetParameters = parameters.ToList();
        foreach (var parameter in _visibleSheetParameters)
            parameter.IsVisible = true;
    }

    public void SetSheetSetAvailableParameters(IEnumerable<SelectionParameter> parameters)
    {
        _hiddenSheetParameters = parameters.ToList();
        foreach (var parameter in _hiddenSheetParameters)
            parameter.IsVisible = false;
    }

    public void SetPlaceholderSetActiveParameters(IEnumerable<SelectionParameter> parameters)
    {
        _pinnedParameters = parameters.ToList();
    }

    public void SetPlaceholderSetAvailableParameters(IEnumerable<SelectionParameter> parameters)
    {
        _unpinnedParameters = parameters.ToList();
    }

    /// <summary>
    /// The view manager's columns: the view and project information parameters in use, in column
    /// order.
    /// </summary>
    public List<SelectionParameter> SelectedParameters
    {
        get { EnsureViewParametersLoaded(); return _selectedParameters; }
        set { EnsureViewParametersLoaded(); _selectedParameters = value; }
    }

    /// <summary>
    /// The view and project information parameters the view manager offers but does not show.
    /// </summary>
    public List<SelectionParameter> AvailableParameters
    {
        get { EnsureViewParametersLoaded(); return _availableParameters; }
        set { EnsureViewParametersLoaded(); _availableParameters = value; }
    }

    public List<SelectionParameter> AllViewParameters => SelectedParameters.Concat(AvailableParameters).ToList();

    /// <summary>
    /// A profile of the current options, not flagged as the selected one: the view manager's
    /// columns in use, or the sheet side's creation settings.
    /// </summary>
    public Models.Profile CreateUnselectedProfile(bool isVM)
    {
        if (isVM)
            return new Models.VMProfile { ViewManagerParameters = new() { SelectedParameters.ToList() } };
        var current = Models.Settings.Load(Models.SettingsStorage.Current).SheetSettings ?? new Models.SGProfile();
        return new Models.SGProfile
        {
            IncludeNestedFamilies = current.IncludeNestedFamilies,
            GroupByFolder = current.GroupByFolder,
            AddImages = current.AddImages
        };
    }

    /// <summary>
    /// Reads the parameters of the document's views and of its project information; the columns in
    /// use keep those still offered, the others become available.
    /// </summary>
    public void LoadParameters(Document document)
    {
        _viewParametersLoaded = true;
        var parameters = new List<SelectionParameter>();
        foreach (var view in new FilteredElementCollector(document).OfClass(typeof(View)).Cast<View>().Where(v => v is not ViewSheet))
            parameters.AddRange(ReadParameters(view, SelectionParameterType.Sheet).Where(p => !parameters.Contains(p)));
        foreach (var parameter in parameters)
            parameter.IsViewParameter = true;
        if (document.ProjectInformation != null)
            parameters.AddRange(ReadParameters(document.ProjectInformation, SelectionParameterType.ProjectInformation));

        _selectedParameters = _selectedParameters.Where(parameters.Contains).Select(p => parameters.First(p.Equals)).ToList();
        _availableParameters = parameters.Except(_selectedParameters).ToList();
    }

    private void EnsureViewParametersLoaded()
    {
        if (_viewParametersLoaded)
            return;
        _viewParametersLoaded = true;
        var document = DocumentAccessProvider.Instance.CurrentDocument;
        if (document != null)
            LoadParameters(document);
    }

    private void EnsureLoaded()
    {
        if (_isLoaded)
            return;
        _isLoaded = true;
        var document = DocumentAccessProvider.Instance.CurrentDocument;
        if (document != null)
            Load(document);
    }

    /// <summary>
    /// Reads the parameters of the document's sheets and of its project information. Number, name
    /// and title block start as the visible and pinned columns; the others are offered.
    /// </summary>
    public void Load(Document document)
    {
        _isLoaded = true;
        var parameters = new List<SelectionParameter> { Constants.SheetNumber, Constants.SheetName, Constants.TitleBlock };
        var sheet = new FilteredElementCollector(document).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().FirstOrDefault();
        if (sheet != null)
            parameters.AddRange(ReadParameters(sheet, SelectionParameterType.Sheet)
                .Where(p => parameters.All(known => known.ParameterId != p.ParameterId || p.ParameterId == -1)));
        if (document.ProjectInformation != null)
            parameters.AddRange(ReadParameters(document.ProjectInformation, SelectionParameterType.ProjectInformation));

        _allParameters = parameters;
        var defaults = new[] { Constants.SheetNumber, Constants.SheetName, Constants.TitleBlock };
        _visibleSheetParameters = defaults.ToList();
        _hiddenSheetParameters = SheetParameters.Except(defaults).ToList();
        _pinnedParameters = defaults.Take(2).ToList();
        _unpinnedParameters = SheetParameters.Except(_pinnedParameters).ToList();
        foreach (var parameter in _visibleSheetParameters)
            parameter.IsVisible = true;
    }

    private static IEnumerable<SelectionParameter> ReadParameters(Element element, SelectionParameterType type)
    {
        foreach (Parameter parameter in element.Parameters)
        {
            if (parameter.Definition == null)
                continue;
            yield return new SelectionParameter
            {
                Name = parameter.Definition.Name,
                Type = type,
                ParameterId = parameter.Id.Value < 0 ? parameter.Id.Value : -1,
                StorageType = parameter.StorageType,
                ReadOnly = parameter.IsReadOnly,
                IsSheetCollection = parameter.Id.Value == (long)BuiltInParameter.SHEET_COLLECTION
            };
        }
    }
}
