// Revit API stand-in (host program): how the project browser groups and sorts views, sheets or schedules.
// A test builds one with GroupBy (folder levels, each a parameter) and Filter (what the browser shows), then
// makes it current for the document with SetCurrent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class BrowserOrganization : Element
    {
        private static readonly Dictionary<(Document, string), BrowserOrganization> current = new Dictionary<(Document, string), BrowserOrganization>();

        /// <summary>Stand-in: the names of the parameters whose values give the folder levels, outermost first.</summary>
        public List<string> GroupBy { get; } = new List<string>();
        /// <summary>Stand-in: which elements the browser shows (null: all).</summary>
        public Func<Element, bool> Filter { get; set; }
        public ElementId SortingParameterId { get; set; } = new ElementId(BuiltInParameter.VIEW_NAME);
        public SortingOrder SortingOrder { get; set; } = SortingOrder.Ascending;

        public IList<FolderItemInfo> GetFolderItems(ElementId elementId)
        {
            var element = Document?.GetElement(elementId);
            if (element == null) return new List<FolderItemInfo>();
            return GroupBy.Select(element.LookupParameter).Where(p => p != null)
                .Select(p => new FolderItemInfo(p.Id, p.StorageType == StorageType.String ? p.AsString() : p.AsValueString())).ToList();
        }

        public bool AreFiltersSatisfied(ElementId elementId) => Document?.GetElement(elementId) is Element e && (Filter == null || Filter(e));

        /// <summary>Stand-in helper: makes this organization the current one for its kind ("Views", "Sheets" or "Schedules").</summary>
        public void SetCurrent(string kind) { current[(Document, kind)] = this; }

        public static BrowserOrganization GetCurrentBrowserOrganizationForViews(Document document) => GetCurrent(document, "Views");
        public static BrowserOrganization GetCurrentBrowserOrganizationForSheets(Document document) => GetCurrent(document, "Sheets");
        public static BrowserOrganization GetCurrentBrowserOrganizationForSchedules(Document document) => GetCurrent(document, "Schedules");

        private static BrowserOrganization GetCurrent(Document document, string kind)
        {
            if (!current.TryGetValue((document, kind), out var organization))
                (organization = document.Add(new BrowserOrganization { Name = "All" })).SetCurrent(kind);
            return organization;
        }
    }
}
