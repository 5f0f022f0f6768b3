/*
 * Report row for one imported worksheet, showing the sheet name, a view type name, a location and
 * a message. Both filled constructors copy from a SelectedExcel and mark the row as Information.
 * They differ only in where Location comes from.
 */
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.Attributes;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using AlneNex.One.TGDatabaseLayer;
using AlneNex.One.Commons.Enums;

namespace AlneNex.One.TableGen.Models
{
	public class ReportInfo : Report
	{
		/// <summary>
		/// WorkSheet and ViewType have fixed pixel widths of 135 and 120. Location and Message
		/// share the rest in a 1 : 0.8 ratio.
		/// </summary>
		[ReportAttribute(
			name: "TG-ViewName",
			width: 135,
			widthUnit: DataGridLengthUnitType.Pixel,
			canUserResize: false,
			canUserSort: false)]
		public string WorkSheet { get; set; }

		[ReportAttribute(
			name: "Report-ViewType",
			width: 120,
			widthUnit: DataGridLengthUnitType.Pixel,
			canUserResize: false,
			canUserSort: false)]
		public string ViewType { get; set; }

		[ReportAttribute(
			name: "Report-Location",
			widthUnit: DataGridLengthUnitType.Star,
			width: 1,
			canUserResize: false,
			canUserSort: false)]
		public string Location { get; set; }

		[ReportAttribute(
			name: "Report-Message",
			widthUnit: DataGridLengthUnitType.Star,
			width: 0.8,
			canUserResize: false,
			canUserSort: false,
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
			WorkSheet = excel.ExcelSheetName;
			// ImportTypeId is cast to TgViewType and then turned into a display name, so it must
			// hold a value that GetViewTypeName can name.
			ViewType = TableGenInit.GetViewTypeName((TgViewType)excel.ImportTypeId);
			Location = excel.ExcelFileName;
			Message = message;
			ReportState = ReportStates.Information;
		}

		/// <summary>
		/// Same as the two-argument constructor, except Location shows the given filePath instead
		/// of the workbook's file name.
		/// </summary>
		public ReportInfo(SelectedExcel excel, string message, string filePath)
		{
			WorkSheet = excel.ExcelSheetName;
			ViewType = TableGenInit.GetViewTypeName((TgViewType)excel.ImportTypeId);
			Location = filePath;
			Message = message;
			ReportState = ReportStates.Information;
		}
	}
}
