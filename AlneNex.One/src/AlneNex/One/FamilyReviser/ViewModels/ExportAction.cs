/*
 * Export targets for the family review grid, plus Excel import or no action.
 */
namespace AlneNex.One.FamilyReviser.ViewModels
{
    public enum ExportAction
    {
        Excel,
        Csv,
        None,
        ImportExcel
    }
}
