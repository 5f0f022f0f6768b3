// Revit API stand-in (host program): the base of views that show a table (schedules, panel schedules).
namespace Autodesk.Revit.DB
{
    public class TableView : View
    {
        private readonly TableData table = new TableData();
        public TableData GetTableData() => table;
        public string GetCellText(SectionType sectionType, int row, int column) => table.GetSectionData(sectionType).GetCellText(row, column);
    }
}
