/*
 * Element look-ups the visualize and legend features share: the elements selected in a UI
 * document, the filled region type legend cells are drawn with (the document's first), and a copy of
 * elements from one document into another.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Support
{
    internal static class ViewElementQueries
    {
        internal static IEnumerable<Element> GetSelectedElements(UIDocument uiDocument) =>
            uiDocument.Selection.GetElementIds().Select(id => uiDocument.Document.GetElement(id)).Where(e => e != null);

        internal static FilledRegionType GetFilledRegionType(Document document) =>
            new FilteredElementCollector(document).OfClass(typeof(FilledRegionType)).Cast<FilledRegionType>().FirstOrDefault();

        internal static ICollection<ElementId> CopyElements(Document sourceDocument, Document targetDocument, ICollection<ElementId> elementIds) =>
            ElementTransformUtils.CopyElements(sourceDocument, elementIds, targetDocument, Transform.Identity, new CopyPasteOptions());
    }
}
