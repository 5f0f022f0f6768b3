/*
 * Represents one model element as the leaf of a category, family and type tree, and reads those
 * names through its Parent chain. It tracks which ParameterInfo is selected. When that parameter's
 * ModifiedValue changes, the raised event sets UpdateStates, which in turn picks the tooltip text.
 * SortingValue and ParameterValue both prefer the edited value over the stored one.
 */
using Autodesk.Revit.DB;
using AlneNex.One.Commons.LegendUtil.Models.Interfaces;
using AlneNex.One.Commons.VisualizeFeature.Models;
using AlneNex.One.ReOrdering.Core.Models.Base;
using AlneNex.One.ReOrdering.Core.Utils.Delegates;

using System.Collections.Concurrent;
using System.Windows.Media;

using Color = System.Windows.Media.Color;
using FiraField = AlneNex.One.ReOrdering.Core.Models.Constants.ParameterObject.FiraField;
using UpdateStates = AlneNex.One.ReOrdering.Core.Models.Enums.UpdateStates;

namespace AlneNex.One.ReOrdering.Core.Models;

public class Instance : BaseElement, IColorable, ILegendItem
{
    #region Private Fields

    private ParameterInfo _selectedParameter;
    /// <summary>
    /// The colour as packed ARGB, so the model carries no WPF struct and loads where WPF is absent.
    /// </summary>
    private uint _argb;
    private bool _isSelected;
    private bool _isInActiveView;
    private bool _hasError;
    private bool _isSkipped;
    private Element _element;
    /// <summary>
    /// Bags allow parallel adds but keep no order, so a lookup by name returns whichever matching
    /// entry is met first.
    /// </summary>
    private ConcurrentBag<ParameterInfo> _parameterInfoCollection = [];
    private ConcurrentBag<ParameterInfo> _allParameterInfoCollection = [];
    private UpdateStates _updateStates = UpdateStates.Existing;

    #endregion Private Fields

    #region Public Properties

    public bool IsSelected
    {
        get => _isSelected;
        set => _isSelected = value;
    }

    public bool IsInActiveView
    {
        get => _isInActiveView;
        set => _isInActiveView = value;
    }

    public ConcurrentBag<ParameterInfo> ParameterInfoCollection { get => _parameterInfoCollection; set => _parameterInfoCollection = value; }

    public ConcurrentBag<ParameterInfo> AllParameterInfoCollection
    {
        get => _allParameterInfoCollection;
        set => _allParameterInfoCollection = value;
    }

    public ParameterInfo SelectedParameter
    {
        get => _selectedParameter;
        set
        {
            // Null or the same parameter is ignored. The selection can't be cleared here, and
            // assigning the same parameter again adds no second handler.
            if (_selectedParameter == value || value is null) return;
            if (_selectedParameter is not null) _selectedParameter.OnValueModifiedChange -= OnValueModified;
            _selectedParameter = value;
            // Subscribing lets later edits to this parameter's ModifiedValue switch UpdateStates
            // between Modified and Existing.
            SelectedParameter.OnValueModifiedChange += OnValueModified;
            OnPropertyChanged(nameof(SelectedParameter));
        }
    }

    public UpdateStates UpdateStates
    {
        get => _updateStates;
        set
        {
            if (_updateStates == value) return;
            _updateStates = value;
            OnPropertyChanged(nameof(UpdateStates));
        }
    }

    public string ToolTipMessage
    {
        get => UpdateStates switch
        {
            UpdateStates.Existing => FiraField.Ring,
            UpdateStates.Modified => FiraField.Edit,
            _ => ""
        };
    }

    /// <summary>
    /// The category is three levels up: Parent is the InstanceType, its Parent the InstanceFamily,
    /// then the InstanceCategory. Any missing link gives null.
    /// </summary>
    public string CategoryName => Parent?.Parent?.Parent?.Name;

    public long? CategoryId => Parent?.Parent?.Parent?.Id;

    public string FamilyName => Parent?.Parent?.Name;

    public string TypeName => Parent?.Name;

    public Color Color
    {
        get => Color.FromArgb((byte)(_argb >> 24), (byte)(_argb >> 16), (byte)(_argb >> 8), (byte)_argb);
        set
        {
            _argb = (uint)value.A << 24 | (uint)value.R << 16 | (uint)value.G << 8 | value.B;
            OnPropertyChanged(nameof(Color));
        }
    }


    /// <summary>
    /// Example: a ModifiedValue of "B-2" over a Value of "B-1" sorts as "B-2". With no edit it
    /// sorts as "B-1", and with no selected parameter it falls back to an empty string.
    /// </summary>
    public object SortingValue => SelectedParameter?.ModifiedValue ??
                                  SelectedParameter?.Value ??
                                  "";

    public Element Element
    {
        get => _element;
        internal set => _element = value;
    }

    /// <summary>
    /// Element must be set before this is read, since it is dereferenced without a null check.
    /// </summary>
    public bool IsValid => Element.IsValidObject;

    public bool HasError { get => _hasError; set => _hasError = value; }

    public bool IsSkipped { get => _isSkipped; set => _isSkipped = value; }

    public string ParameterValue => SelectedParameter?.ModifiedValue ?? SelectedParameter?.Value ?? string.Empty;

    /// <summary>
    /// True while the selected parameter has a pending edit that differs from its stored value.
    /// </summary>
    public bool IsModified => UpdateStates == UpdateStates.Modified;

    #endregion Public Properties

    #region Public Methods

    /// <summary>
    /// Checks or unchecks the row.
    /// </summary>
    public void UpdateOrder(bool isSelected) => IsSelected = isSelected;

    /// <summary>
    /// Empties the selected parameter: an empty text becomes its pending edit.
    /// </summary>
    public void ClearValue()
    {
        if (SelectedParameter is not null) SelectedParameter.ModifiedValue = string.Empty;
    }

    /// <summary>
    /// Drops the pending edit of the selected parameter, so it shows its stored value again.
    /// </summary>
    public void ResetValue()
    {
        if (SelectedParameter is not null) SelectedParameter.ModifiedValue = SelectedParameter.Value;
    }

    /// <summary>
    /// Removes the element's graphic overrides in the document's active view.
    /// </summary>
    public void ClearOverriddenGraphics(Document document)
    {
        using var transaction = new Transaction(document, "ReOrdering_ClearOverrides");
        transaction.Start();
        document.ActiveView.SetElementOverrides(Element.Id, new OverrideGraphicSettings());
        transaction.Commit();
    }

    /// <summary>
    /// Shows the element in its colour in the document's active view.
    /// </summary>
    public void ApplyOverride(Document document)
    {
        var color = new Autodesk.Revit.DB.Color(Color.R, Color.G, Color.B);
        var settings = new OverrideGraphicSettings();
        settings.SetProjectionLineColor(color);
        settings.SetSurfaceForegroundPatternColor(color);
        settings.SetCutForegroundPatternColor(color);
        using var transaction = new Transaction(document, "ReOrdering_PreviewColors");
        transaction.Start();
        document.ActiveView.SetElementOverrides(Element.Id, settings);
        transaction.Commit();
    }

    #endregion Public Methods



    #region Private Methods

    private void OnValueModified(object sender, MyEventArgs e)
    {
        UpdateStates = e.GetInfo();
    }

    #endregion Private Methods
}
