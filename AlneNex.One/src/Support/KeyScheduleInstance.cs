/*
 * Builds a string DataTable from a text file by splitting each line on a fixed separator, with one
 * column for each entry in the supplied parameter list. The table is created on the first line
 * read, so an empty file leaves Table null.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Support
{
    class KeyScheduleInstance
    {
        static readonly string[] LineSeparators = { "---DRONE---" };

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public KeyScheduleInstance(string filename, List<AlneNex.One.SheetLink.Models.RevitParameter> paramList)
        {
            var reader = new StreamReader(filename);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // StringSplitOptions.None keeps empty fields so positions stay aligned with the
                // columns: "a---DRONE------DRONE---c" gives three values, the middle one empty.
                var fields = line.Split(LineSeparators, StringSplitOptions.None);
                var values = fields.Select(field => field).ToArray().ToList();
                if (table == null)
                {
                    table = new DataTable();
                    // Columns are named Column0, Column1 and so on by position; only the parameter
                    // count is used, never the parameters' contents.
                    int k = 0;
                    foreach (AlneNex.One.SheetLink.Models.RevitParameter v in paramList)
                    {
                        var column = new DataColumn
                        {
                            DataType = typeof(string),
                            ColumnName = "Column" + k
                        };
                        table.Columns.Add(column);
                        k++;
                    }
                    table.BeginLoadData();

                }
                // A line is skipped when every one of its fields is empty.
                if (!values.All(s => string.IsNullOrEmpty(s)))
                {
                    // Take drops fields beyond the column count, and LoadDataRow gives any missing
                    // trailing columns their default values; passing true accepts the changes, so
                    // rows load as Unchanged.
                    table.LoadDataRow(values.Take(paramList.Count).ToArray(), true);
                }
            }

            if (table != null)
            {
               // BeginLoadData runs only where the table is created, so EndLoadData is paired with
               // it by the same null check.
               table.EndLoadData();
            }

            reader.Close();
        }
        string name;
        readonly DataTable table;
        public DataTable Table
        {
            get { return table; }
        }
    }
}
