/*
 * Holds one cell's data with no logic; string properties stay null until set, and ElementId is a
 * raw long.
 */
using Autodesk.Revit.DB;
namespace AlneNex.One.SheetLink.Models
{
	public class ChangedColumns
	{
		public ChangedColumns()
		{
		}
		public string ColumnName { get; set; }
		public string Value { get; set; }
		public string CurrentValue { get; set; }
		public Parameter Param { get; set; }
		public string CellNumber { get; set; }
		public bool IsType { get; set; }
		public long ElementId { get; set; }
		public string Description { get; set; }
	}
}
