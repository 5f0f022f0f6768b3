/*
 * Keeps the dialog's view list in step with a view the tool has just made or changed: the entry
 * with the view's id is replaced by it, or it is added when the list has none, so that it can be
 * the selected view and its name counts among the taken names.
 */
using System.Collections.ObjectModel;
using System.Linq;
using AlneNex.One.SectionBox.Models;

namespace AlneNex.One.SectionBox.Operations;

public static class ViewInfoOperations
{
    public static void SelectById(this ObservableCollection<ViewInfo> views, ViewInfo info)
    {
        var existing = views.FirstOrDefault(view => view.Id == info.Id);
        if (existing == null)
        {
            views.Add(info);
            return;
        }

        views[views.IndexOf(existing)] = info;
    }
}
