/*
 * What the user works on: the open project, named for exports by its project number, or by its
 * title when it has none.
 */
using AlneNex.One.SheetGen.Data;

namespace Support;

internal class UserSelectionContext
{
    public string GetProjectIdentification()
    {
        var document = DocumentAccessProvider.Instance.CurrentDocument;
        if (document == null)
            return string.Empty;
        var number = document.ProjectInformation?.Number;
        return string.IsNullOrEmpty(number) ? document.Title : number;
    }
}

/// <summary>
/// The parameter editor of the name and number builders.
/// </summary>
internal interface ISheetRenamerViewModel<G> : IParametersScopeProvider<G> where G : AlneNex.One.SheetGen.ISheetModel
{
}
