/*
 * View-model contract for manual ordering of Instances. Multiplier, prefix, suffix, value and
 * total are strings, AutoIncrement is a flag, and a rule can be selected once IsRulesChecked is
 * set. Backward, forward and finish commands are get-only, while OnClose is settable.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.ReOrdering.Core.Models;
using System;
using System.Collections.ObjectModel;

namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;
public interface IOrderManuallyViewModel
{
    string Multiplier { get; set; }
    string Prefix { get; set; }
    string Suffix { get; set; }
    string Value { get; set; }
    string TotalValue { get; set; }
    bool AutoIncrement { get; set; }
    Action OnClose { get; set; }
    ObservableCollection<Instance> Instances { get; set; }
    CommandBase BackwardCommand { get; }
    CommandBase ForwardCommand { get; }
    CommandBase FinishCommand { get; }
    bool IsRulesChecked { get; set; }
    Rule SelectedRule { get; set; }

}
