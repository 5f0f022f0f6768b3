/*
 * Marks a property as a report column: header text, a width with its DataGridLengthUnitType, and
 * whether to skip it on screen or on export.
 */
using System.Windows.Controls;

namespace AlneNex.One.Commons.Attributes
{
    public class ReportAttribute : System.Attribute
    {
        public ReportAttribute(string displayName,
            double width,
            DataGridLengthUnitType unitType,
            bool skipOnDisplay = false,
            bool skipOnExport = false)
        {
            DisplayName = displayName;
            // Read together with UnitType: a width of 2 with Star takes twice the share of a
            // 1-star column, while with Pixel it means 2 device-independent pixels.
            Width = width;
            UnitType = unitType;
            SkipOnDisplay = skipOnDisplay;
            SkipOnExport = skipOnExport;
        }

        public string DisplayName { get; set; }
        public double Width { get; set; }
        public DataGridLengthUnitType UnitType { get; set; }
        public bool SkipOnDisplay { get; set; }
        public bool SkipOnExport { get; set; }
        /// <summary>
        /// Not set by the constructor, so it stays false unless a named argument such as WrapText =
        /// true sets it.
        /// </summary>
        public bool WrapText { get; set; }
    }
}
