/*
 * One worksheet of a PanelLink workbook as read back: its name (a section name, Header or Body),
 * the section it holds, the column titles of its first row and the text of the rows below.
 * Written from its callers (the Body sheet filter in Support, the exporter's sync).
 */
using System.Collections.Generic;

namespace AlneNex.One.PanelLink.Models
{
    public class ExcelSheetInfo
    {
        public string SheetName { get; set; }

        public ExcelType Type { get; set; }

        public List<string> Columns { get; set; } = new List<string>();

        public List<string[]> Rows { get; set; } = new List<string[]>();
    }
}
