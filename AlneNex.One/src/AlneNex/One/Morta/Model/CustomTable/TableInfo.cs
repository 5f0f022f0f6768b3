/*
 * A table to upload to Morta: its name, its columns and its rows (one text per column), and the
 * id Morta gave it once it is there.
 */
using System.Collections.Generic;

namespace AlneNex.One.Morta.Model.CustomTable
{
    public class TableInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public List<TableColumn> ParameterModels { get; set; } = new List<TableColumn>();

        public List<List<string>> Rows { get; set; } = new List<List<string>>();

        public override string ToString() => Name;
    }

    public class TableColumn
    {
        public string Name { get; set; }

        public string Kind { get; set; } = "text";
    }
}
