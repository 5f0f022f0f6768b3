// Replacement for Syncfusion.XlsIO (outside library, not served): the enumerations the code names.
namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel97to2003, Excel2007, Excel2010, Excel2013, Excel2016, Xlsx }

    public enum HyperLinkType { None, Url, File, Unc, Workbook }

    public enum WorksheetVisibility { Visible, Hidden, StrongHidden }

    public enum ExcelBordersIndex
    {
        DiagonalDown = 5, DiagonalUp = 6, EdgeLeft = 7, EdgeTop = 8, EdgeBottom = 9, EdgeRight = 10,
        InsideVertical = 11, InsideHorizontal = 12
    }

    public enum ExcelLineStyle
    {
        None, Thin, Medium, Dashed, Dotted, Thick, Double, Hair, Medium_dashed, Dash_dot, Medium_dash_dot,
        Dash_dot_dot, Medium_dash_dot_dot, Slanted_dash_dot
    }

    /// <summary>Named palette colours; the name is the System.Drawing colour it stands for.</summary>
    public enum ExcelKnownColors { Black = 8, White = 9, Red = 10, Green = 11, Blue = 12, Yellow = 13 }

    public enum ExcelHAlign
    {
        HAlignGeneral, HAlignLeft, HAlignCenter, HAlignRight, HAlignFill, HAlignJustify,
        HAlignCenterAcrossSelection, HAlignDistributed
    }

    public enum ExcelVAlign { VAlignTop, VAlignCenter, VAlignBottom, VAlignJustify, VAlignDistributed }

    public enum ExcelTableStyleElementType
    {
        WholeTable, HeaderRow, TotalRow, FirstColumn, LastColumn, FirstRowStripe, SecondRowStripe,
        FirstColumnStripe, SecondColumnStripe, FirstHeaderCell, LastHeaderCell, FirstTotalCell, LastTotalCell
    }
}
