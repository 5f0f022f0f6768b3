/*
 * Exposes SheetDeleterBase for placeholder sheets through both deleter interfaces, bound to one
 * Revit document.
 */
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;

namespace Support;

internal class PlaceholderSheetAdapter : SheetDeleterBase<PlaceholderSheet>, IPlaceholderSheetDeleter, ISheetDeleter<PlaceholderSheet>
{
    public PlaceholderSheetAdapter(Document document)
        : base(document) { }
}
