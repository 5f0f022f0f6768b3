/*
 * Contract for project-browser queries over views of type TView; the folder and visibility lookups
 * take the element id as a raw long rather than an ElementId.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using AlneNex.Revit.DataCollectors.Models;

namespace AlneNex.Revit.DataCollectors;

public interface IProjectBrowserService<TView>
    where TView : View
{
    BrowserTree GetBrowserTree(IEnumerable<TView> views);

    IList<FolderItemInfo> GetBrowserFolders(long elementId);

    bool IsViewVisibleInBrowser(long elementId);

    IList<TView> OrderViews(IList<TView> views);
}
