/*
 * Export targets for filtered results, including Google Drive, or none.
 */
namespace AlneNex.One.OneFilter.CommonLibrary.ViewModels
{
    public enum ExportAction
    {
        Excel,
        Csv,
        GoogleDrive,
        None
    }
}
