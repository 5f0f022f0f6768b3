/*
 * Stores a text style's name, id and font size, and derives a spreadsheet font size from that
 * size.
 */
namespace AlneNex.One.Commons.LegendUtil.Models
{
    public class TextStyleInfo
    {
        public TextStyleInfo(string sName, long sId, double fSize)
        {
            StyleName = sName;
            StyleId = sId;
            FontSize = fSize;
        }

        public string StyleName { get; set; }
        public long StyleId { get; set; }
        public double FontSize { get; set; }
        public double FontSizeInExcel
        {
            get
            {
                return GetExcelFontSize(FontSize);
            }
        }

        private double GetExcelFontSize(double size)
        {
            // Multiplies by 304.8 (feet to millimetres) and then by 11/3. For example, 0.01
            // becomes 3.048 and then 11.176.
            return size * 304.8 * 11d / 3d;
        }
    }
}
