/*
 * Shortcuts over FilteredElementCollector and UIDocument for typed element queries, category
 * grouping and active-view lookup. Each query builds a new collector, and most return lazy
 * sequences that run when enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace AlneNex.One.Revit.Extensions
{
    public static partial class DocumentExtensions
    {
        public static IEnumerable<T> GetElements<T>(this Document doc)
        {
            // OfClass filters by T, so T must be a Revit element class that the collector accepts.
            return new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>();
        }

        public static IEnumerable<T> GetElements<T>(this Document doc, BuiltInCategory builtInCategory)
        {
            // Nothing ties T to the category, so the cast fails during enumeration if an instance
            // is not a T.
            return new FilteredElementCollector(doc).OfCategory(builtInCategory)
                .WhereElementIsNotElementType().Cast<T>();
        }

        public static Element GetElement(this Document document, long elementId)
        {
            return document.GetElement(new ElementId(elementId));
        }

        public static Dictionary<long, List<Element>> GetElementsByCategoryId(this Document doc)
        {
            // Passing the invalid id selects the whole-document collector below.
            return GetElementsByCategoryId(doc, ElementId.InvalidElementId);
        }

        public static Dictionary<long, List<Element>> GetElementsByCategoryId(this Document doc, ElementId activeViewId)
        {
            Dictionary<long, List<Element>> elementsByCategory = new Dictionary<long, List<Element>>();

            // A valid view id limits the query to elements visible in that view; otherwise the
            // whole document is searched.
            using (FilteredElementCollector collector = activeViewId != ElementId.InvalidElementId
                       ? new FilteredElementCollector(doc, activeViewId)
                       : new FilteredElementCollector(doc))
            {
                // Element types and elements without a category are dropped, and each remaining
                // element is keyed by the integer value of its category id.
                ILookup<long, Element> lookup = collector.WhereElementIsNotElementType()
                    .Where(e => e.Category != null)
                    .ToLookup(e => e.Category.Id.Value);

                foreach (IGrouping<long, Element> group in lookup)
                    elementsByCategory.Add(group.Key, group.ToList());
            }

            return elementsByCategory;
        }

        public static IEnumerable<T> GetElementTypes<T>(this Document doc, BuiltInCategory builtInCategory)
        {
            return new FilteredElementCollector(doc).OfCategory(builtInCategory)
                .WhereElementIsElementType().Cast<T>();
        }

        public static View GetActiveView(this Document doc)
        {
            // Wraps the document in a new UIDocument to reach its active view.
            return new UIDocument(doc).GetActiveView();
        }

        public static View GetActiveView(this UIDocument uiDoc)
        {
            try
            {
                // If reading ActiveView throws, the exception is ignored and ActiveGraphicalView
                // is returned instead.
                return uiDoc.ActiveView;
            }
            catch (Exception)
            {
            }

            return uiDoc.ActiveGraphicalView;
        }

        public static T AsElement<T>(this Document doc, long id) where T : Element
        {
            // Converts the long to an ElementId and delegates to the ElementId overload.
            return doc.AsElement<T>(new ElementId(id));
        }
    }
}
