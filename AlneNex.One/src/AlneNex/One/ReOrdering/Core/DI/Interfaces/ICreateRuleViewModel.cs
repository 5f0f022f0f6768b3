/*
 * View-model contract for building a Rule. Parameters sit in AvailableParams and UsedParams, each
 * also exposed as a filterable ICollectionView, with a multi-selection list for each side.
 * Separator, custom field and counter start are kept as text. OutputRule holds the rule, and
 * RulesNames lists the existing names.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core.Models;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;
public interface ICreateRuleViewModel
{
    ObservableCollection<Report> Reports { get; }
    Rule OutputRule { get; set; }
    string Mode { get; set; }
    ObservableCollection<CustomValue> UsedParams { get; set; }
    ObservableCollection<CustomValue> AvailableParams { get; set; }

    ICollectionView UsedView { get; set; }
    ICollectionView AvailableView { get; set; }

    bool IncludeProjInfoChecked { get; set; }

    IList<CustomValue> SelectedUsedParams { get; set; }
    IList<CustomValue> SelectedAvailableParams { get; set; }
    string DefaultFieldSeparator { get; set; }
    string CustomField { get; set; }
    /// <summary>
    /// Held as a string, so any numeric use has to parse it first and deal with empty or
    /// non-numeric text.
    /// </summary>
    string CounterStartingNumber { get; set; }
    IEnumerable<string> RulesNames { get; }

    void Reload();
    void IncludeProjectInfo();
    void AddCustomField();
    CustomValue GetStepParameter();
    /// <summary>
    /// Takes a WPF Window as a parameter, which ties this view model to WPF.
    /// </summary>
    void Apply(System.Windows.Window wnd);
}
