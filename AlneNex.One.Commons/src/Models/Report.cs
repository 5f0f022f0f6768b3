/*
 * Flattens a list of reports into spreadsheet cells, using report column metadata to pick the
 * headers and read each value.
 */
using System.Collections.Generic;
using AlneNex.One.Commons.Enums;

namespace AlneNex.One.Commons.Models
{
    public abstract class Report : ModelBase
    {
        private ReportStates _reportState;

        public virtual ReportStates ReportState
        {
            get => _reportState;
            set => _reportState = value;
        }

        public static List<Range> ConvertToRange(List<Report> reports, List<ReportColumn> columns)
        {
            List<Range> res = new List<Range>();
            int row = 1;
            int col = 1;
            foreach (var rc in columns)
            {
                // Skipped columns do not advance col, so exported columns sit side by side; with
                // the second of three columns skipped, the other two land in columns 1 and 2.
                if (rc.SkipOnExport) continue;
                res.Add(new Range(true)
                {
                    Value = rc.Name,
                    StyleName = "AlneNexHeaderStyle",
                    RowIndex = row,
                    ColumnIndex = col
                });
                col++;
            }

            int ri = 2;
            foreach (Report r in reports)
            {
                col = 1;
                foreach (var rc in columns)
                {
                    if (rc.SkipOnExport) continue;
                    // Data starts in row 2 under the header. A null property value becomes an
                    // empty string, which leaves that cell with no text when it is written.
                    res.Add(new Range(true)
                    {
                        Value = (rc.Property.GetValue(r) ?? "").ToString(),
                        RowIndex = ri,
                        ColumnIndex = col
                    });
                    col++;
                }
                ri++;
            }

            return res;
        }
    }
}
