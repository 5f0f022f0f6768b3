/*
 * Holds shared column names, style names and colors for Syncfusion XlsIO workbooks, and creates
 * the named cell styles that use them. Each Create method gets its style by name from GetStyle,
 * which returns the workbook's existing style or adds a new one, then sets properties between
 * BeginUpdate and EndUpdate. Calling a Create method again therefore updates the same style
 * instead of adding another. CreateStyles makes the header and read-only styles, and the
 * non-editable style exists only once CreateNonEditableStyle is called.
 */
using Syncfusion.XlsIO;
using System.Drawing;

namespace AlneNex.One.Commons.Models
{
    public static class SyncfusionBaseStyle
    {
        /// <summary>
        /// These are mutable public static fields, but the Create methods below pass their own
        /// literal names, so changing a field here does not change which styles they build.
        /// </summary>
        public static string GUIDColumnName = "GUID";
        public static string ElementIdColumnName = "ElementId";
        public static string TypeIdColumnName = "TypeElementId";
        public static string ReadOnlyStyleName = "AlneNexReadOnly";
        public static string HeaderStyleName = "AlneNexHeaderStyle";
        public static string TypeStyleName = "AlneNexTypeStyle";
        public static string NonEditableStyle = "AlneNexNonEditable";

        /// <summary>
        /// Each color method builds a new opaque color from its RGB values on every call.
        /// </summary>
        public static Color TitleBackGroundColor()
        {
            return Color.FromArgb(250, 190, 000);
        }

        public static Color HeaderBackGroundColor()
        {
            return Color.FromArgb(229, 175, 66);
        }

        public static Color HeaderTextColor()
        {
            return Color.FromArgb(60, 60, 55);
        }

        public static Color CustomParamBackGroundColor()
        {
            return Color.FromArgb(244, 244, 244);
        }

        public static Color BackGroundReadOnlyColor()
        {
            return Color.FromArgb(255, 193, 193);
        }
        public static Color BackGroundParameterNotFoundColor()
        {
            return Color.FromArgb(191, 191, 191);
        }

        public static Color BackGroundTypeColor()
        {
            return Color.FromArgb(255, 230, 153);
        }

        /// <summary>
        /// This returns the same RGB as BackGroundParameterNotFoundColor.
        /// </summary>
        public static Color BackGroundNonEditableColor()
        {
            return Color.FromArgb(191, 191, 191);
        }
        /// <summary>
        /// Create custom cell styles
        /// </summary>
        /// <param name="workbook">Current excel sheet</param>
        public static void CreateStyles(IWorkbook workbook)
        {
            IStyle headerStyle = CreateHeaderStyle(workbook);

            CreateReadOnlyStyle(workbook);
        }

        /// <summary>
        /// Create Header Style
        /// </summary>
        /// <returns></returns>
        public static IStyle CreateHeaderStyle(IWorkbook workbook)
        {
            IStyle headerStyle = GetStyle(workbook, "AlneNexHeaderStyle");
            headerStyle.BeginUpdate();
            headerStyle.Color = SyncfusionBaseStyle.HeaderBackGroundColor();
            headerStyle.Font.RGBColor = SyncfusionBaseStyle.HeaderTextColor();
            // Locked takes effect only once the worksheet is protected.
            headerStyle.Locked = true;
            headerStyle.Font.Bold = true;
            headerStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
            headerStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
            headerStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
            headerStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
            headerStyle.EndUpdate();
            return headerStyle;
        }

        public static void CreateReadOnlyStyle(IWorkbook workbook)
        {
            IStyle backgroudLocked = GetStyle(workbook, "AlneNexReadOnly");
            backgroudLocked.BeginUpdate();
            backgroudLocked.Color = SyncfusionBaseStyle.BackGroundReadOnlyColor();
            backgroudLocked.Locked = true;
            backgroudLocked.EndUpdate();
        }

        public static IStyle GetStyle(IWorkbook workbook, string styleName)
        {
            IStyle style;
            // Looking up the name first means a repeated call returns the style already in the
            // workbook instead of adding it a second time.
            if (workbook.Styles.Contains(styleName))
            {
                style = workbook.Styles[styleName];
            }
            else
            {
                style = workbook.Styles.Add(styleName);
            }

            return style;
        }

        public static void CreateNonEditableStyle(IWorkbook workbook)
        {
            IStyle nonEditableStyle = GetStyle(workbook, "AlneNexNonEditable");
            nonEditableStyle.BeginUpdate();
            nonEditableStyle.Color = SyncfusionBaseStyle.BackGroundNonEditableColor();
            // Unlike the header style, the font color here comes from Excel's known-color palette,
            // not from an RGB value.
            nonEditableStyle.Font.Color = ExcelKnownColors.Black;

            nonEditableStyle.Locked = true;
            nonEditableStyle.EndUpdate();
        }
    }
}
