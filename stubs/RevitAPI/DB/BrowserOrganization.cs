// Revit API stand-in (host program): how the project browser groups views, sheets or schedules into folders.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class BrowserOrganization : Element
    {
        /// <summary>Stand-in: what this organisation is for.</summary>
        public BrowserOrganizationType Type { get; set; } = BrowserOrganizationType.Views;
        /// <summary>Stand-in: the parameters that make the folder levels, outermost first.</summary>
        public List<ElementId> FolderParameterIds { get; } = new List<ElementId>();
        /// <summary>Stand-in: the organisation in force for its type in its document.</summary>
        public bool IsCurrent { get; set; }
        public ElementId SortingParameterId { get; set; } = new ElementId(BuiltInParameter.VIEW_NAME);
        public SortingOrder SortingOrder { get; set; } = SortingOrder.Ascending;

        public bool AreFiltersSatisfied(ElementId elementId) => IncludesElement(elementId);
        public bool IncludesElement(ElementId elementId) => Document?.GetElement(elementId) is View;

        /// <summary>One folder per folder parameter: the parameter and the element's value of it.</summary>
        public IList<FolderItemInfo> GetFolderItems(ElementId elementId)
        {
            var element = Document?.GetElement(elementId);
            if (element == null) return new List<FolderItemInfo>();
            return FolderParameterIds.Select(id =>
            {
                var p = element.GetOrderedParameters().FirstOrDefault(x => x.Id == id);
                return new FolderItemInfo(id, p == null ? string.Empty : (p.StorageType == StorageType.String ? p.AsString() : p.AsValueString()) ?? string.Empty);
            }).ToList();
        }

        public static BrowserOrganization GetCurrentBrowserOrganizationForViews(Document document) => Current(document, BrowserOrganizationType.Views);
        public static BrowserOrganization GetCurrentBrowserOrganizationForSheets(Document document) => Current(document, BrowserOrganizationType.Sheets);
        public static BrowserOrganization GetCurrentBrowserOrganizationForSchedules(Document document) => Current(document, BrowserOrganizationType.Schedules);

        private static BrowserOrganization Current(Document document, BrowserOrganizationType type) =>
            document.AllElements.OfType<BrowserOrganization>().FirstOrDefault(b => b.Type == type && b.IsCurrent)
            ?? document.AllElements.OfType<BrowserOrganization>().FirstOrDefault(b => b.Type == type)
            ?? document.Add(new BrowserOrganization { Type = type, IsCurrent = true, Name = "all" });
    }

    public enum BrowserOrganizationType { Views = 0, Sheets = 1, Schedules = 2 }
}
