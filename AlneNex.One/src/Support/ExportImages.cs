/*
 * Two plain data holders support placing exported images onto spreadsheet cells. ImagePlacement
 * ties an image file on disk to the row and column where its merged cell region starts. It also
 * records the image's pixel size, its pixel offsets in the sheet, the resolution it was exported
 * at and the region itself, so each picture can be put back into the right cells. RenderSettings
 * carries the inputs for working out that size and position: font size and its paper-size ratio
 * parts, the unit, cell scaling, view scale, two line style names, and flags for using real sheet
 * cell sizes and fill colours. Neither type computes anything beyond the file existence check, so
 * callers set every value.
 */
namespace Support
{
    using AlneNex.One.TGDatabaseLayer;
    using Syncfusion.XlsIO;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Represents information about an image extracted from Excel
    /// </summary>
    internal class ImagePlacement
    {
        /// <summary>
        /// Complete path to image file
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Row number in Excel (0-based index of merged cell start)
        /// </summary>
        public int RowIndex { get; set; }

        /// <summary>
        /// Column number in Excel (0-based index of merged cell start)
        /// </summary>
        public int ColumnIndex { get; set; }

        /// <summary>
        /// Image height (Pixels)
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Image width (Pixels)
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Top position in Excel (Pixels)
        /// </summary>
        public double PositionTop { get; set; }

        /// <summary>
        /// Left position in Excel (Pixels)
        /// </summary>
        public double PositionLeft { get; set; }

        /// <summary>
        /// Resolution used for image export (Pixels Per Inch)
        /// </summary>
        public double Resolution { get; set; }

        /// <summary>
        /// Information about the merged cell containing this image
        /// </summary>
        internal CellRegion CellMergeInfo { get; set; }

        /// <summary>
        /// Because this is static, there is one list shared by every caller rather than one per
        /// image. It starts as an empty list, so reads and Add calls work before anything assigns
        /// it. Nothing in this class fills or clears it, so entries stay until a caller removes
        /// them. The setter also lets a caller swap in a whole new list, which every other user
        /// then sees.
        /// </summary>
        internal static List<ImagePlacement> CacheImageInfo { get; set; } = [];

        /// <summary>
        /// Checks if the image file exists on disk
        /// </summary>
        /// <returns>True if file exists</returns>
        public bool IsImageExists() => File.Exists(this.FilePath);
    }

    /// <summary>
    /// Contains calculation parameters for image position and size
    /// </summary>
    internal class RenderSettings
    {
        /// <summary>
        /// Font size in points
        /// </summary>
        public double FontSize { get; set; }

        /// <summary>
        /// Font size numerator for ISO paper size calculations
        /// </summary>
        public double FontSizeNumerator { get; set; }

        /// <summary>
        /// Font size denominator for ISO paper size calculations
        /// </summary>
        public double FontDenominator { get; set; }

        /// <summary>
        /// Selected unit (mm or inch)
        /// </summary>
        public string SelectedUnit { get; set; }

        /// <summary>
        /// Scale factor for cell width
        /// </summary>
        public double CellWidthScale { get; set; }

        /// <summary>
        /// Cell height in units
        /// </summary>
        public double CellHeight { get; set; }

        /// <summary>
        /// Text box width in units
        /// </summary>
        public double TextBoxWidth { get; set; }

        /// <summary>
        /// View scale factor for Revit view scale adjustment
        /// </summary>
        public double ViewScaleFactor { get; set; }

        /// <summary>
        /// Line style for thin lines (thinner and thick)
        /// </summary>
        public string ThinLineStyle { get; set; }

        /// <summary>
        /// Line style for thick lines (thick and thicker)
        /// </summary>
        public string ThickLineStyle { get; set; }

        /// <summary>
        /// When true, uses actual Excel cell widths/heights
        /// </summary>
        public bool UseExcelShading { get; set; }

        /// <summary>
        /// When true, applies Excel cell background colors
        /// </summary>
        public bool UseExcelColors { get; set; }
    }
}
