/*
 * Minimal contract for a navigator entry that is checkable and named.
 */
namespace AlneNex.One.ReOrdering.Core.Interfaces;

public interface INavigatorItem
{
    bool IsChecked { get; set; }
    string Name { get; set; }
}
