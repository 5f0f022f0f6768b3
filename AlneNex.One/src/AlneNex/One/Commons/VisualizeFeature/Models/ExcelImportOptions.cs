/*
 * Holds spreadsheet import settings, each with a default so that a new instance needs no setup,
 * for example font size 11, unit "mm" and cell width scale 1.05.
 */
namespace AlneNex.One.Commons.VisualizeFeature.Models
{
    public class ExcelImportOptions
    {
        public double FontSize { get; set; } = 11;
        public double FontSizeNumerator { get; set; } = 3;
        public double FontDenominator { get; set; } = 32;
        public string SelectedUnit { get; set; } = "mm";
        public double CellWidthScale { get; set; } = 1.05;
        public double CellHeight { get; set; } = 1;
        public double TextBoxWidth { get; set; } = 1;
        public double ViewScaleFactor { get; set; } = 1;
    }
}
