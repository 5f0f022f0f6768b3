/*
 * The rest of UpdateSelectionCommand (written from its Execute): the saved selection it replaces
 * is the one, in the document and in the shared list, whose id is the current selection's.
 */
namespace Support
{
    internal partial class UpdateSelectionCommand
    {
        private bool IsSavedSelectionElement(Autodesk.Revit.DB.Element element) => element.Id.Value == CurrentSelectionInfo.Id;

        private bool IsSavedSelectionInfo(AlneNex.One.OneFilter.CommonLibrary.Models.SelectionInfo selectionInfo) => selectionInfo.Id == CurrentSelectionInfo.Id;
    }
}
