/*
 * Model of one worksheet cell: its row and column index, a text value and an object value, a style
 * given by name or as a Style object, optional rich-text runs, a number format and a hyperlink.
 */
using System.Collections.Generic;

namespace AlneNex.One.Commons.Models
{
    public class Range
    {
        private int _rowIndex;
        private int _columnIndex;
        private string _value;
        private object _value2;
        private string _styleName;
        private Style _cellStyle;
        private bool _isRichText;
        private List<ExcelRichText> _excelRichTextCollection;
        private string _numberformat;
        private ExcelHyperlink _hyperlink;

        /// <summary>
        /// With hasStyle false, CellStyle stays null, so readers must check it first; the rich-text
        /// list is always created empty, so runs can be added to it directly.
        /// </summary>
        public Range(bool hasStyle = true)
        {
            if (hasStyle)
            {
                this._cellStyle = new Style();
            }
            this._excelRichTextCollection = new List<ExcelRichText>();
        }

        public int RowIndex { get => _rowIndex; set => _rowIndex = value; }
        public int ColumnIndex { get => _columnIndex; set => _columnIndex = value; }
        public string Value { get => _value; set => _value = value; }
        public object Value2 { get => _value2; set => _value2 = value; }
        public string StyleName { get => _styleName; set => _styleName = value; }
        public Style CellStyle { get => _cellStyle; set => _cellStyle = value; }
        /// <summary>
        /// IsRichText is a separate flag, and filling ExcelRichTextCollection does not set it.
        /// </summary>
        public bool IsRichText { get => _isRichText; set => _isRichText = value; }
        public List<ExcelRichText> ExcelRichTextCollection { get => _excelRichTextCollection; set => _excelRichTextCollection = value; }
        public string Numberformat { get => _numberformat; set => _numberformat = value; }
        public ExcelHyperlink Hyperlink { get => _hyperlink; set => _hyperlink = value; }
    }
}
