/*
 * Reads the open model for the hide tool. It lists the non-template views of a fixed set of view
 * types and turns element ids into small element records. Views are sorted by name and then by
 * view type name. The active view is the only one marked as selected. Both selection overloads
 * build their records through BuildElementInfo. The overload without arguments reads the current
 * UI selection and returns an empty list when there is no UI document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Models;
using AlneNex.One.HideInViews.Data.Models;
using AlneNex.One.HideInViews.Data.Models.Enums;
using AlneNex.One.HideInViews.Interfaces;

namespace AlneNex.One.HideInViews.Services
{
    public class DataService(DocumentContext context) : IDataService
    {
        private readonly DocumentContext context = context;

        public List<ViewInfo> GetSupportedViews()
        {
            // This is null when there is no UI document or no active view, and then no view in the
            // list gets IsChecked set to true.
            var selectedViewId = context.ActiveUIDocument?.ActiveView?.Id.Value;

            // Sheets, schedules, legends, drafting views and templates never appear here because
            // of the AllowedTypes and IsTemplate filters.
            return new FilteredElementCollector(context.Document)
                .OfClass(typeof(View))
                .Cast<View>()
                .Where(v =>
                    !v.IsTemplate &&
                    AllowedTypes.Contains(v.ViewType)
                )
                .Select(v => new ViewInfo
                {
            ViewId = v.Id.Value,
                 ViewName = v.Name,
                 ViewType = (long)v.ViewType,
                 ViewTypeName = v.ViewType.ToString(),
                 // A view template keeps the view's categories, so Category mode can't change them.
                 AreCategoriesContained = v.ViewTemplateId != ElementId.InvalidElementId,
                 IsChecked = v.Id.Value == selectedViewId
                })
                .OrderBy(v => v.ViewName)
                .ThenBy(v => v.ViewTypeName)
                .ToList();
        }

        public List<ElementInfo> GetSelectedElements(ICollection<ElementId> elementIds)
        {
            var doc = context.Document;
            var result = new List<ElementInfo>();

            // The output keeps the order of the ids, and a duplicate id gives a duplicate record.
            foreach (var id in elementIds)
            {
                var element = doc.GetElement(id);
                // Ids that no longer resolve give null from GetElement, fail this type test and
                // are left out without an error.
                if (element is Element)
                {
                    result.Add(BuildElementInfo(element));
                }
            }

            return result;
        }

        public List<ElementInfo> GetSelectedElements()
        {
            if (context.ActiveUIDocument != null)
            {
                // The current UI selection is passed as it is, so an empty selection gives an
                // empty list.
                return GetSelectedElements(context.ActiveUIDocument.Selection.GetElementIds());
            }

            return new List<ElementInfo>();
        }

        /// <summary>
        /// This static field is built once and shared by all instances, and the view query above
        /// reads it on every call.
        /// </summary>
        private static readonly HashSet<ViewType> AllowedTypes = BuildAllowedViewTypes();

        private static ElementInfo BuildElementInfo(Element element)
        {
            var info = new ElementInfo();
            info.ElementId = element.Id.Value;
            info.CategoryId = element.Category.Id.Value;
            return info;
        }

        private static HashSet<ViewType> BuildAllowedViewTypes()
        {
            var allowed = new HashSet<ViewType>();

            var values = new[]
            {
                ViewType.AreaPlan, ViewType.CeilingPlan, ViewType.EngineeringPlan, ViewType.Elevation,
                ViewType.FloorPlan, ViewType.Section, ViewType.ThreeD
            };

            foreach (var type in values)
            {
                allowed.Add(type);
            }

            return allowed;
        }
    }
}
