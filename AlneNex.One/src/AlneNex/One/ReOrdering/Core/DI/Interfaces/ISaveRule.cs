/*
 * Rule-saving dialog contract with a mode, existing names and a new name; Apply receives a
 * save-or-update string.
 */
using System.Collections.ObjectModel;

namespace AlneNex.One.ReOrdering.Core.DI.Interfaces;
public interface ISaveRule : IUIService<object>
{
    string Mode { get; set; }
    ObservableCollection<string> Names { get; set; }
    string NewName { get; set; }
    void Apply(string saveOrUpdate);
}
