/*
 * Model of one Excel file: its path, its worksheets and its named ranges.
 */
using System.Collections.Generic;

namespace AlneNex.One.Commons.Models
{
    public class Workbook
    {
        private string _filePath;
        private List<Worksheet> _worksheets;
        private List<ExcelNamedRange> _excelNamedRanges;

        /// <summary>
        /// This constructor leaves ExcelNamedRanges null, while the path constructor creates it
        /// empty; both constructors create Worksheets as an empty list.
        /// </summary>
        public Workbook()
        {
            this._worksheets = new List<Worksheet>();
        }

        public Workbook(string filePath)
        {
            this._filePath = filePath;
            this._worksheets = new List<Worksheet>();
            this._excelNamedRanges = new List<ExcelNamedRange>();
        }

        public string FilePath { get => _filePath; set => _filePath = value; }
        public List<Worksheet> Worksheets { get => _worksheets; set => _worksheets = value; }
        public List<ExcelNamedRange> ExcelNamedRanges { get => _excelNamedRanges; set => _excelNamedRanges = value; }
    }
}
