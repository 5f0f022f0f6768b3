/*
 * Builds a project-browser tree for a set of Revit views, grouping each view under the folder path
 * that the browser organization gives it. The constructor fetches the organization from a subclass
 * hook and keeps it with a logical string comparer. GetBrowserTree first drops views the
 * organization excludes, then builds one shared folder node for each distinct path position. It
 * orders each folder's views through OrderViews and sorts the top-level folders by name.
 * AddSublevel then recursively keeps and sorts the visible children, and the three sealed-by-use
 * subclasses choose the views, sheets or schedules organization.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using BrowserSupport;

using AlneNex.Revit.DataCollectors.Models;

namespace AlneNex.Revit.DataCollectors
{
    /// <summary>
    /// Сервис браузера проекта
    /// </summary>
    public abstract class ProjectBrowserService<TView> : IProjectBrowserService<TView> where TView : View
    {
        private readonly Document _document;

        /// <summary>
        /// Source of folder paths, inclusion and sorting settings, fixed for the service's
        /// lifetime.
        /// </summary>
        private readonly BrowserOrganization _browserOrganization;

        /// <summary>
        /// Natural-order name comparer shared by folder sorting and the name tie-break in
        /// OrderViews, so for example "Level 2" sorts before "Level 10".
        /// </summary>
        private readonly IComparer<string> _comparer;

        /// <summary>
        /// Called from the base constructor, so an override runs before the subclass constructor
        /// body and should rely only on its parameter, as the three overrides here do.
        /// </summary>
        protected abstract BrowserOrganization GetBrowserOrganization(Document document);

        protected ProjectBrowserService(Document document)
        {
            this._document = document;
            this._browserOrganization = GetBrowserOrganization(document);
            this._comparer = new StringLogicalComparer();
        }

        /// <summary>
        /// Returns top-level entries: items stored under keys with Order -1 come first, followed by
        /// the folders at depth 0.
        /// </summary>
        public BrowserTree GetBrowserTree(IEnumerable<TView> views)
        {
            var elementList = views.Where(x => IsViewVisibleInBrowser(x)).ToList();

            var folders = new Dictionary<OrderedName, FolderNode>();
            var folderContent = new Dictionary<OrderedName, List<ViewElementNode<TView>>>();

            foreach (var element in elementList)
            {
                var viewFolders = this._browserOrganization.GetFolderItems(element.Id);
                // First-level folders are attached under this node only when it is not null.
                var parent = (FolderNode)null;
                var compareKeyIndex = new OrderedName();

                for (var i = 0; i < viewFolders.Count; i++)
                {
                    var folder = viewFolders[i];
                    var itemName = folder.Name;
                    var index = i;
                    // The key includes the names of all ancestors, so same-named folders under
                    // different parents stay separate. For the path ["A","B"], the keys are
                    // ("A",0,"") and ("B",1,"A").
                    var parentPath = i == 0 ? string.Empty : string.Join("/", viewFolders.Take(i).Select(x => x.Name));
                    compareKeyIndex = new OrderedName(itemName, index, parentPath);
                    var current = (FolderNode)null;
                    // Reusing the node already stored for a key makes views with a shared path
                    // land in one folder object.
                    if (!folders.TryGetValue(compareKeyIndex, out current))
                    {
                        current = new FolderNode(folder);
                        folders.Add(compareKeyIndex, current);
                    }

                    if (parent != null)
                    {
                        // Stops a folder from being added to its parent again each time another
                        // view passes through it.
                        if (!parent.Children.Contains(current))
                        {
                            parent.Children.Add(current);
                        }
                    }

                    parent = current;
                }

                // A view with no folder items still has the initial key, so that key gets its own
                // holder node here.
                if (compareKeyIndex.Equals(new OrderedName()))
                {
                    if (!folders.ContainsKey(compareKeyIndex))
                    {
                        folders.Add(compareKeyIndex, new FolderNode(ElementNamesUtils.DummyFolderInfo));
                    }
                }

                // After the loop, the key is the deepest folder on the path, so the view is filed
                // only there and not in its ancestors.
                if (!folderContent.TryGetValue(compareKeyIndex, out var viewElementWrappers))
                {
                    viewElementWrappers = new List<ViewElementNode<TView>>();
                    folderContent[compareKeyIndex] = viewElementWrappers;
                }

                viewElementWrappers.Add(new ViewElementNode<TView>(element));
            }

            foreach (var tuple in folderContent)
            {
                var keyIndex = tuple.Key;
                var elementWrappers = tuple.Value;
                // OrderViews returns the sorted views; their positions are then used as sort keys
                // for the wrappers. A view that appears twice in one folder would make
                // ToDictionary throw.
                var sortOrder = OrderViews(elementWrappers.Select(x => x.TypedValue).ToList());
                var sortOrderDictionary = sortOrder.Select((x, i) => new { view = x, index = i }).ToDictionary(k => k.view, v => v.index);
                var list = elementWrappers.OrderBy(x => sortOrderDictionary[x.TypedValue]).ToList();

                folders[keyIndex].Children.AddRange(list);
            }

            // Only depth-0 folders become roots; deeper ones are reached through their parents'
            // Children lists.
            var rootFolders = folders.Where(x => x.Key.Order == 0).OrderBy(x => x.Key.Name, this._comparer).Select(x => x.Value).ToList();

            foreach (var folderNode in rootFolders)
            {
                AddSublevel(folderNode);
            }

            return new BrowserTree(folders.Where(x => x.Key.Order == -1).SelectMany(x => x.Value.Children).ToList().Concat(rootFolders).ToList());
        }

        /// <summary>
        /// Exposes the raw folder path for a plain numeric element id.
        /// </summary>
        public IList<FolderItemInfo> GetBrowserFolders(long elementId)
        {
            return this._browserOrganization.GetFolderItems(new ElementId(elementId));
        }

        public bool IsViewVisibleInBrowser(long elementId)
        {
            return this._browserOrganization.AreFiltersSatisfied(new ElementId(elementId));
        }

        public IList<TView> OrderViews(IList<TView> views)
        {
            // The sort key is the parameter's display string, compared as text and not as a
            // number.
            var sortingParam = (BuiltInParameter)this._browserOrganization.SortingParameterId.Value;
            // The two listed parameter ids take the opposite direction from all other parameters
            // in both branches below.
            var reversesSort = (long)sortingParam == -1005150L || (long)sortingParam == -1007402L;

            // The ties within the parameter key are broken by view name with the logical comparer,
            // in the same direction pair as that branch.
            return this._browserOrganization.SortingOrder == SortingOrder.Ascending
              ? (reversesSort
                  ? views.OrderByDescending((x) => x.get_Parameter(sortingParam).AsValueString())
                  : views.OrderBy((x) => x.get_Parameter(sortingParam).AsValueString()))
                  .ThenBy((x) => x.Name, this._comparer)
                  .ToList()
              : (reversesSort
                  ? views.OrderBy((x) => x.get_Parameter(sortingParam).AsValueString())
                  : views.OrderByDescending((x) => x.get_Parameter(sortingParam).AsValueString()))
                  .ThenByDescending((x) => x.Name, this._comparer)
                  .ToList();
        }

        /// <summary>
        /// Works depth-first, so each child's subtree is filtered and sorted before the parent's
        /// list is rebuilt.
        /// </summary>
        private void AddSublevel(IBrowserNode x)
        {
            var list = x.Children.Where(n => !(n is FolderNode f && f.IsDummyFolder)).ToList().OrderBy(n => n.Name, this._comparer).ToList();

            foreach (var node in list)
            {
                AddSublevel(node);
            }

            // A node without children has no list to rebuild; otherwise the hidden children are
            // dropped, even when no visible one remains.
            if (x.Children.Count == 0)
            {
                return;
            }

            x.Children.Clear();
            x.Children.AddRange(list);
        }

        /// <summary>
        /// Typed overload used by GetBrowserTree, which skips building an ElementId from a number.
        /// </summary>
        private bool IsViewVisibleInBrowser(TView x)
        {
            return this._browserOrganization.AreFiltersSatisfied(x.Id);
        }
    }

    /// <summary>
    /// Таблица по организации расположения видов по папкам в браузере проекта
    /// </summary>
    public class ProjectBrowserServiceForViews : ProjectBrowserService<View>, IProjectBrowserServiceForViews, IProjectBrowserService<View>
    {
        public ProjectBrowserServiceForViews(Document document) : base(document) { }

        /// <summary>
        /// Folder rules for ordinary views.
        /// </summary>
        protected override BrowserOrganization GetBrowserOrganization(Document document)
        {
            return BrowserOrganization.GetCurrentBrowserOrganizationForViews(document);
        }
    }

    /// <summary>
    /// Таблица по организации расположения видов по папкам в браузере проекта
    /// </summary>
    public class ProjectBrowserServiceForSheets : ProjectBrowserService<ViewSheet>, IProjectBrowserServiceForSheets, IProjectBrowserService<ViewSheet>
    {
        public ProjectBrowserServiceForSheets(Document document) : base(document) { }

        /// <summary>
        /// Folder rules for sheets.
        /// </summary>
        protected override BrowserOrganization GetBrowserOrganization(Document document)
        {
            return BrowserOrganization.GetCurrentBrowserOrganizationForSheets(document);
        }
    }

    /// <summary>
    /// Таблица по организации расположения видов по папкам в браузере проекта
    /// </summary>
    public class ProjectBrowserServiceForSchedules : ProjectBrowserService<ViewSchedule>, IProjectBrowserServiceForSchedules, IProjectBrowserService<ViewSchedule>
    {
        public ProjectBrowserServiceForSchedules(Document document) : base(document) { }

        /// <summary>
        /// Folder rules for schedules.
        /// </summary>
        protected override BrowserOrganization GetBrowserOrganization(Document document)
        {
            return BrowserOrganization.GetCurrentBrowserOrganizationForSchedules(document);
        }
    }
}
