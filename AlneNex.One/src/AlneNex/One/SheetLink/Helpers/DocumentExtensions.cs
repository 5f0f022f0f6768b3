/*
 * Reads of the model the view models make: the schedules (not the revision schedules of title
 * blocks), the extensible-storage elements, opening a view by its name, and a parameter's value as
 * the text a user sees.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;

namespace AlneNex.One.SheetLink.Helpers
{
    public static class DocumentExtensions
    {
        public static List<ViewSchedule> GetViewSchedules(this Document document) =>
            new FilteredElementCollector(document).OfClass(typeof(ViewSchedule)).Cast<ViewSchedule>()
                .Where(s => !s.IsTitleblockRevisionSchedule)
                .ToList();

        public static List<Element> GetDataStorageElements(this Document document) =>
            new FilteredElementCollector(document).OfClass(typeof(DataStorage)).ToElements().ToList();

        /// <summary>
        /// Opens the view of that type and name; false when the document holds none.
        /// </summary>
        public static bool TryOpenView(this UIDocument document, ViewType viewType, string viewName)
        {
            var view = new FilteredElementCollector(document.Document).OfClass(typeof(View)).Cast<View>()
                .FirstOrDefault(v => v.ViewType == viewType && v.Name == viewName);
            if (view == null) return false;
            document.RequestViewChange(view);
            return true;
        }
    }
}

namespace AlneNex.One.SheetLink.Utilities
{
    public static class ParameterValueExtensions
    {
        /// <summary>
        /// The text of a text parameter, otherwise the value as Revit shows it; null without a
        /// parameter.
        /// </summary>
        public static string GetStringValue(this Parameter parameter) =>
            parameter == null ? null : parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString();
    }
}
