/*
 * Report row for one imported worksheet, showing the sheet name, a view type name, a location and
 * a message. Both filled constructors copy from a SelectedExcel and mark the row as a warning.
 * They differ only in where Location comes from.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Attributes;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.Commons.Enums;
using AlneNex.One.TableGen.TableGen.Init;

namespace AlneNex.One.TableGen.Models
{
	public class ReportInfo : Report
	{
		/// <summary>
		/// WorkSheet and ViewType have fixed pixel widths of 135 and 120. Location and Message
		/// share the rest in a 1 : 0.8 ratio.
		/// </summary>
		[ReportAttribute(
			displayName: "TG-ViewName",
			width: 135,
			unitType: DataGridLengthUnitType.Pixel)]
		public string WorkSheet { get; set; }

		[ReportAttribute(
			displayName: "Report-ViewType",
			width: 120,
			unitType: DataGridLengthUnitType.Pixel)]
		public string ViewType { get; set; }

		[ReportAttribute(
			displayName: "Report-Location",
			unitType: DataGridLengthUnitType.Star,
			width: 1)]
		public string Location { get; set; }

		[ReportAttribute(
			displayName: "Report-Message",
			unitType: DataGridLengthUnitType.Star,
			width: 0.8,
			WrapText = true)]
		public string Message { get; set; }

		/// <summary>
		/// Leaves every column null and ReportState at whatever the Report base class sets.
		/// </summary>
		public ReportInfo()
		{
		}

		public ReportInfo(SelectedExcel excel, string message)
		{
			WorkSheet = excel.XlWorkSheetName;
			// ImportTypeId is cast to TgViewType and then turned into a display name, so it must
			// hold a value that GetViewTypeName can name.
			ViewType = TableGenInit.GetViewTypeName((TgViewType)excel.ImportTypeId);
			Location = excel.ExcelFileName;
			Message = message;
			ReportState = ReportStates.Warning;
		}

		/// <summary>
		/// Same as the two-argument constructor, except Location shows the given filePath instead
		/// of the workbook's file name.
		/// </summary>
		public ReportInfo(SelectedExcel excel, string message, string filePath)
		{
			WorkSheet = excel.XlWorkSheetName;
			ViewType = TableGenInit.GetViewTypeName((TgViewType)excel.ImportTypeId);
			Location = filePath;
			Message = message;
			ReportState = ReportStates.Warning;
		}
	}
}
