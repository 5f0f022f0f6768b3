/*
 * One run of text with its own style; the constructor creates a default Style, so CellStyle starts
 * non-null.
 */
namespace AlneNex.One.Commons.Models
{
    public class ExcelRichText
    {
        private string _text;
        private Style _cellStyle;

        public ExcelRichText()
        {
            this._cellStyle = new Style();
        }

        public string Text { get => _text; set => _text = value; }
        public Style CellStyle { get => _cellStyle; set => _cellStyle = value; }
    }
}
