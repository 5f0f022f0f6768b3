// Replacement for Syncfusion.XlsIO (outside library, not served): workbook, sheets, named styles and named ranges over a ClosedXML workbook.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        IStyles Styles { get; }
        INames Names { get; }
        IWorksheet ActiveSheet { get; }
        int ActiveSheetIndex { get; set; }
        ExcelVersion Version { get; set; }
        bool ReadOnly { get; }
        void SetActiveSheet(int index);
        void Save();
        void SaveAs(string fileName);
        void SaveAs(Stream stream);
        void Close();
    }

    public interface IWorksheets : IEnumerable<IWorksheet>
    {
        int Count { get; }
        IWorksheet this[int index] { get; }
        IWorksheet this[string name] { get; }
        IWorksheet Create();
        IWorksheet Create(string name);
        void Remove(string name);
    }

    public interface IStyles : IEnumerable<IStyle>
    {
        int Count { get; }
        IStyle this[string name] { get; }
        IStyle Add(string name);
        bool Contains(string name);
    }

    public interface INames : IEnumerable<IName>
    {
        int Count { get; }
        IName this[string name] { get; }
        IName Add(string name);
        IName Add(string name, IRange range);
        void Remove(string name);
    }

    public interface IName
    {
        string Name { get; }
        IRange RefersToRange { get; set; }
        string Value { get; }
    }

    internal sealed class Workbook : IWorkbook, IWorksheets, IStyles, INames
    {
        private readonly Application application;
        private readonly string path;
        private readonly Dictionary<IXLWorksheet, Worksheet> sheets = new Dictionary<IXLWorksheet, Worksheet>();
        private readonly Dictionary<string, NamedStyle> styles = new Dictionary<string, NamedStyle>(StringComparer.OrdinalIgnoreCase);
        internal readonly XLWorkbook X;

        internal Workbook(Application application, XLWorkbook book, string path, bool readOnly = false)
        {
            this.application = application;
            this.path = path;
            X = book;
            ReadOnly = readOnly;
            Version = application.DefaultVersion;
        }

        internal Worksheet Wrap(IXLWorksheet sheet)
        {
            if (sheet == null) return null;
            if (!sheets.TryGetValue(sheet, out var wrapper))
                sheets[sheet] = wrapper = new Worksheet(this, sheet);
            return wrapper;
        }

        // Gives the cells of the range the named style: its settings now and whenever it changes.
        internal void SetCellStyleName(Range range, string name)
        {
            foreach (var style in styles.Values)
                style.Detach(range);
            if (name != null && styles.TryGetValue(name, out var named))
                named.Attach(range);
            range.Sheet.SetStyleName(range, name);
        }

        public IWorksheets Worksheets => this;
        public IStyles Styles => this;
        public INames Names => this;
        public ExcelVersion Version { get; set; }
        public bool ReadOnly { get; }

        public IWorksheet ActiveSheet => this[ActiveSheetIndex];

        public int ActiveSheetIndex
        {
            get => Math.Max(0, X.Worksheets.ToList().FindIndex(s => s.TabActive));
            set
            {
                foreach (var sheet in X.Worksheets)
                    sheet.TabActive = sheet.TabSelected = false;
                X.Worksheet(value + 1).SetTabActive().SetTabSelected();
            }
        }

        public void SetActiveSheet(int index) => ActiveSheetIndex = index;

        public void Save()
        {
            if (path == null) throw new InvalidOperationException("The workbook was not opened from a file; use SaveAs.");
            SaveAs(path);
        }

        public void SaveAs(string fileName) => X.SaveAs(fileName);
        public void SaveAs(Stream stream) => X.SaveAs(stream);

        public void Close()
        {
            application.Books.Remove(this);
            X.Dispose();
        }

        // Worksheets (zero-based, as in XlsIO; a missing name gives null).
        int IWorksheets.Count => X.Worksheets.Count;
        public IWorksheet this[int index] => Wrap(X.Worksheet(index + 1));
        IWorksheet IWorksheets.this[string name] => X.TryGetWorksheet(name, out var sheet) ? Wrap(sheet) : null;
        public IWorksheet Create() => Create("Sheet" + (X.Worksheets.Count + 1));
        public IWorksheet Create(string name) => Wrap(X.AddWorksheet(name));
        void IWorksheets.Remove(string name) => X.Worksheets.Delete(name);
        IEnumerator<IWorksheet> IEnumerable<IWorksheet>.GetEnumerator() => X.Worksheets.Select(s => (IWorksheet)Wrap(s)).GetEnumerator();

        // Named cell styles.
        int IStyles.Count => styles.Count;
        IStyle IStyles.this[string name] => styles.TryGetValue(name, out var style) ? style : null;
        public bool Contains(string name) => styles.ContainsKey(name);

        IStyle IStyles.Add(string name)
        {
            if (styles.ContainsKey(name)) throw new ArgumentException($"A style named '{name}' already exists.");
            return styles[name] = new NamedStyle(name);
        }

        IEnumerator<IStyle> IEnumerable<IStyle>.GetEnumerator() => styles.Values.Cast<IStyle>().GetEnumerator();

        // Named ranges, kept as the workbook's defined names.
        int INames.Count => X.DefinedNames.Count();
        IName INames.this[string name] => X.DefinedNames.TryGetValue(name, out _) ? new WorkbookName(this, name) : null;
        IName INames.Add(string name) => new WorkbookName(this, name);

        IName INames.Add(string name, IRange range)
        {
            var added = new WorkbookName(this, name);
            added.RefersToRange = range;
            return added;
        }

        void INames.Remove(string name) => X.DefinedNames.Delete(name);
        IEnumerator<IName> IEnumerable<IName>.GetEnumerator() => X.DefinedNames.Select(n => (IName)new WorkbookName(this, n.Name)).GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => ((IEnumerable<IWorksheet>)this).GetEnumerator();
    }

    /// <summary>A workbook name; it is stored once a range is given to it.</summary>
    internal sealed class WorkbookName : IName
    {
        private readonly Workbook book;

        internal WorkbookName(Workbook book, string name)
        {
            this.book = book;
            Name = name;
        }

        public string Name { get; }

        public string Value => book.X.DefinedNames.TryGetValue(Name, out var name) ? name.RefersTo : null;

        public IRange RefersToRange
        {
            get
            {
                if (!book.X.DefinedNames.TryGetValue(Name, out var name)) return null;
                var range = name.Ranges.FirstOrDefault();
                return range == null ? null : Range.Of(book.Wrap(range.Worksheet), range);
            }
            set
            {
                if (book.X.DefinedNames.TryGetValue(Name, out _)) book.X.DefinedNames.Delete(Name);
                book.X.DefinedNames.Add(Name, ((Range)value).X);
            }
        }
    }
}
