/*
 * The deleters and the factory that the sheet jobs take.
 */
using AlneNex.One.SheetGen;

namespace Support;

internal interface SheetDeletionService : ISheetDeleter<SheetInfo>
{
}

/// <summary>
/// The deleter of placeholder sheets.
/// </summary>
internal interface IPlaceholderSheetDeleter : ISheetDeleter<PlaceholderSheet>
{
}

/// <summary>
/// Makes an empty placeholder sheet in the document for a placeholder row.
/// </summary>
internal interface IEmptySheetFactory : ISheetFactory<PlaceholderSheet>
{
}
