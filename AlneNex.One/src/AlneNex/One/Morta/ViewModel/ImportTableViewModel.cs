/*
 * The upload window opened for a workbook rather than from the tool: the table comes from the
 * chosen sheet of the chosen Excel file (headers in the first row, values below) instead of from
 * the data factory.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.XlsIO;
using AlneNex.One.Morta.Interfaces;
using AlneNex.One.Morta.Model.CustomTable;

namespace AlneNex.One.Morta.ViewModel
{
    public class ImportTableViewModel : SingleTableUploadViewModel
    {
        private string _fileName;
        private string _selectedSheet;

        public ImportTableViewModel(UploadContext uploadContext, IDataFactory dataFactory) : base(uploadContext, dataFactory)
        {
        }

        public ObservableCollection<string> Sheets { get; } = new ObservableCollection<string>();

        public string FileName
        {
            get => _fileName;
            set
            {
                SetProperty(ref _fileName, value);
                Sheets.Clear();
                foreach (var sheet in ReadSheets(value).Keys) Sheets.Add(sheet);
                SelectedSheet = Sheets.FirstOrDefault();
            }
        }

        public string SelectedSheet
        {
            get => _selectedSheet;
            set
            {
                SetProperty(ref _selectedSheet, value);
                Table = value != null && ReadSheets(FileName).TryGetValue(value, out var table) ? table : null;
            }
        }

        protected override TableInfo LoadTable() => null;

        private static Dictionary<string, TableInfo> ReadSheets(string fileName)
        {
            var result = new Dictionary<string, TableInfo>();
            if (string.IsNullOrEmpty(fileName) || !System.IO.File.Exists(fileName)) return result;
            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.Open(fileName);
                foreach (var sheet in workbook.Worksheets)
                {
                    var used = sheet.UsedRange;
                    var table = new TableInfo { Name = sheet.Name };
                    for (var c = used.Column; c <= used.LastColumn; c++)
                        table.ParameterModels.Add(new TableColumn { Name = sheet.Range[used.Row, c].Text });
                    for (var r = used.Row + 1; r <= used.LastRow; r++)
                        table.Rows.Add(Enumerable.Range(used.Column, used.LastColumn - used.Column + 1).Select(c => sheet.Range[r, c].Text ?? string.Empty).ToList());
                    result[sheet.Name] = table;
                }

                workbook.Close();
            }

            return result;
        }
    }
}
