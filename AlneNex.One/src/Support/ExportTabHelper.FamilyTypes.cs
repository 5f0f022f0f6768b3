/*
 * The rest of ExportTabHelper: gathers the family types of the document or of the selection, and
 * marks the tree nodes of selected types.
 */
using Autodesk.Revit.DB;
using AlneNex.One.FamilyReviser.Models;
using System.Collections.Generic;
using System.Linq;

namespace Support;

partial class ExportTabHelper
{
    private List<FamilySymbol> GetListSymbolInView(Document doc, bool isEditable)
        => getReferences.GetFamiliesInDocument(doc, isEditable);

    /// <summary>
    /// The types of the selected family instances, each once.
    /// </summary>
    private List<FamilySymbol> GetSelectedSymbolInView(Autodesk.Revit.UI.UIDocument uiDoc, bool isEditable)
    {
        var doc = uiDoc.Document;
        return uiDoc.Selection.GetElementIds()
            .Select(id => doc.GetElement(doc.GetElement(id)?.GetTypeId() ?? ElementId.InvalidElementId))
            .OfType<FamilySymbol>()
            .Where(s => s.Family != null && (!isEditable || s.Family.IsEditable))
            .GroupBy(s => s.Id.Value).Select(g => g.First())
            .ToList();
    }

    /// <summary>
    /// Marks the type's node, its family and its category as holding a selected type.
    /// </summary>
    private void GetItem(List<TreeViewInfo> lstOfCustomItems, FamilySymbol symbol)
    {
        if (symbol?.Family == null) return;
        foreach (var category in lstOfCustomItems)
        {
            var family = category.Children.FirstOrDefault(f => f.Name == symbol.Family.Name);
            var type = family?.Children.FirstOrDefault(t => t.Name == symbol.Name);
            if (type == null) continue;
            type.HasFamilyParameters = true;
            family.HasFamilyParameters = true;
            category.HasFamilyParameters = true;
        }
    }

    private bool IsSelectionValid(ICollection<ElementId> selIds) => selIds != null && selIds.Count > 0;
}
