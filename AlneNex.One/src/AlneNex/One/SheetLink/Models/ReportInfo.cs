/*
 * Models one row of the change report shown in a grid. Each string property tagged with a Report
 * attribute becomes a column with a header key and a width: star widths share the leftover space
 * and pixel widths stay fixed. A row is built either blank for a sheet and element, or filled from
 * a ChangedColumn, and both ways start in the Error state. HasSameInformation lets callers spot
 * duplicate rows by comparing every displayed field plus ParamId.
 */
using AlneNex.One.Commons.Attributes;
using AlneNex.One.Commons.Enums;
using AlneNex.One.Commons.Models;
using AlneNex.One.Revit.Collectors;
using System.ComponentModel;
using System.Windows.Controls;
namespace AlneNex.One.SheetLink.Models
{
	public class ReportInfo : Report
	{
		public ReportInfo()
		{

		}

		/// <summary>
		/// Leaves every text field empty, so only the sheet and element identify the row.
		/// </summary>
		public ReportInfo(string sheetName, string elementId)
		{
			SheetName = sheetName;
			Description = string.Empty;
			CellNumber = string.Empty;
			ElementId = elementId.ToString();
			RevitProperty = string.Empty;
			NewValue = string.Empty;
			CurrentValue = string.Empty;
			ParamId = string.Empty;
			ReportState = ReportStates.Error;
		}
		public ReportInfo(string sheetName, string elementId, ChangedColumns ChangedColumn)
		{
			SheetName = sheetName;
			Description = ChangedColumn.Description;
			CellNumber = string.Empty;
			ElementId = elementId.ToString();
			RevitProperty = ChangedColumn.ColumnName;
			NewValue = ChangedColumn.Value;
			CurrentValue = ChangedColumn.CurrentValue;
			ReportState = ReportStates.Error;
			// Without a related parameter, ParamId stays null rather than empty, and
			// HasSameInformation treats null as a different value from an empty string.
			if (ChangedColumn.Param != null)
			{
				ParamId = ChangedColumn.Param.Id.GetValue().ToString();
			}
		}

		public string ParamId { get; set; }

		public int RowIndex { get; set; }

		[Report("Report-Description", 1.5d, DataGridLengthUnitType.Star)]
		public string Description { get; set; }

		[Report("Report-SheetName", 1d, DataGridLengthUnitType.Star)]
		public string SheetName { get; set; }

		[Report("Report-CellNumber", 80, DataGridLengthUnitType.Pixel)]
		public string CellNumber { get; set; }

		[Report("Report-ElementId", 80, DataGridLengthUnitType.Pixel)]
		public string ElementId { get; set; }

		[Report("Report-RevitProperty", .6d, DataGridLengthUnitType.Star)]
		public string RevitProperty { get; set; }

		[Report("Report-CurrentValue", .6d, DataGridLengthUnitType.Star)]
		public string CurrentValue { get; set; }

		[Report("Report-NewValue", .6d, DataGridLengthUnitType.Star)]
		public string NewValue { get; set; }

		/// <summary>
		/// Compares by value over the displayed columns and ParamId; RowIndex and State are
		/// ignored, so rows at different positions can still match.
		/// </summary>
		public bool HasSameInformation(ReportInfo reportInfo)
		{

			if (reportInfo == null)
				return false;
			if (SheetName != reportInfo.SheetName)
				return false;
			if (Description != reportInfo.Description)
				return false;
			if (RevitProperty != reportInfo.RevitProperty)
				return false;
			if (ElementId != reportInfo.ElementId)
				return false;
			if (CellNumber != reportInfo.CellNumber)
				return false;
			if (CurrentValue != reportInfo.CurrentValue)
				return false;
			if (NewValue != reportInfo.NewValue)
				return false;
			if (ParamId != reportInfo.ParamId)
				return false;

			return true;
		}
	}
}
