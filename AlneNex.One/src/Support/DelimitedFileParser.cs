/*
 * Reads a tab-delimited text file into a DataTable whose columns are all strings. Lines are
 * skipped until one whose trimmed text starts with the trimmed StartLine, and that line supplies
 * the column names. Every later line becomes a row unless it is blank or all its fields are
 * whitespace. StartLine must be set before Parse is called.
 */
using System.Linq;

namespace Support
{
    internal class DelimitedFileParser
    {
        private static readonly char[] TabSeparator = { '\t' };
        private static readonly char[] QuoteChars = { '"' };

        private readonly string fileName;

        public string StartLine { get => startLine; set => startLine = value; }

        public string EndLine { get => endLine; set => endLine = value; }

        public DelimitedFileParser(string filename)
        {
            // Only the path is stored here; the file is not opened until Parse runs.
            fileName = filename;
        }



        private string startLine;
        private string endLine;

        public System.Data.DataTable Table { get => table; private set => table = value; }

        private System.Data.DataTable table;

        public void Parse()
        {
            using (System.IO.StreamReader reader = new System.IO.StreamReader(fileName))
            {
                string line;

                    // Read up to the start line, create columns
                    while ((line = reader.ReadLine()) != null)
                    {
                    // The match is by prefix after trimming both sides. For example, StartLine
                    // "Name" matches the line "  Name\tType".
                    if (line.Trim().StartsWith(StartLine.Trim()))
                    {
                        // Trim(QuoteChars) strips only double quotes at each end, not spaces. For
                        // example, "\"Length\"" becomes "Length".
                        string[] row = line.Split(TabSeparator).Select(a => a.Trim(QuoteChars)).ToArray();
                        // Lazi init table and create a column for the number of elements
                        if (Table == null)
                        {
                            Table = new System.Data.DataTable();
                            foreach (string header in row)
                            {
                                System.Data.DataColumn column = new System.Data.DataColumn();
                                column.DataType = System.Type.GetType("System.String");
                                column.ColumnName = header;

                                Table.Columns.Add(column);
                            }

                           // BeginLoadData pauses notifications, index upkeep and constraints
                           // until EndLoadData. The break hands the same reader to the row loop at
                           // the next line.
                           Table.BeginLoadData();
                            break;
                        }
                        
                    }
                }

                while ((line = reader.ReadLine()) != null)
                {
                    if (line != string.Empty)
                    {
                        
                        string[] values = line.Split(TabSeparator).Select(a => a.Trim(QuoteChars)).ToArray();
                        // Ensure rows do not consist entirely of whitespace.
                        if (!values.All(a => string.IsNullOrWhiteSpace(a)))
                        {
                            // With acceptChanges true, rows are marked Unchanged. A row with more
                            // fields than columns makes LoadDataRow throw, and missing trailing
                            // fields are left empty.
                            Table.LoadDataRow(values.ToArray(), true);
                        }
                    }
                    // Ignore blank lines.
                }

                // If no line matched, the first loop has already read to the end of the file. The
                // row loop then never runs, and Table stays null.
                Table?.EndLoadData();
                reader.Close();
            }
        }
    }



}
