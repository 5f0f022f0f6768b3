// Replacement for Syncfusion.XlsIO (outside library, not served): the engine and application, handing the work to ClosedXML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks : IEnumerable<IWorkbook>
    {
        int Count { get; }
        IWorkbook this[int index] { get; }
        IWorkbook Create();
        IWorkbook Create(int sheetsQuantity);
        IWorkbook Create(string[] names);
        IWorkbook Open(string fileName);
        IWorkbook Open(Stream stream);
        IWorkbook OpenReadOnly(string fileName);
    }

    /// <summary>Owns the workbooks created or opened through it; disposing it closes them.</summary>
    public class ExcelEngine : IDisposable
    {
        private readonly Application application = new Application();

        public IApplication Excel => application;

        public void Dispose()
        {
            foreach (var workbook in application.Books.ToList())
                workbook.Close();
        }
    }

    internal sealed class Application : IApplication, IWorkbooks
    {
        internal readonly List<Workbook> Books = new List<Workbook>();

        public ExcelVersion DefaultVersion { get; set; } = ExcelVersion.Excel2016;
        public IWorkbooks Workbooks => this;
        public int Count => Books.Count;
        public IWorkbook this[int index] => Books[index];

        // A new workbook has three sheets, as in Excel.
        public IWorkbook Create() => Create(3);

        public IWorkbook Create(int sheetsQuantity) =>
            Create(Enumerable.Range(1, sheetsQuantity).Select(i => "Sheet" + i).ToArray());

        public IWorkbook Create(string[] names)
        {
            var book = new XLWorkbook();
            foreach (var name in names)
                book.AddWorksheet(name);
            return Add(new Workbook(this, book, null));
        }

        public IWorkbook Open(string fileName) => Add(new Workbook(this, Load(fileName), fileName));

        public IWorkbook Open(Stream stream) => Add(new Workbook(this, new XLWorkbook(stream), null));

        public IWorkbook OpenReadOnly(string fileName) => Add(new Workbook(this, Load(fileName), fileName, true));

        // Reads the file into memory while letting others keep it open (Excel may have it).
        private static XLWorkbook Load(string fileName)
        {
            using var file = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            var memory = new MemoryStream();
            file.CopyTo(memory);
            memory.Position = 0;
            return new XLWorkbook(memory);
        }

        private Workbook Add(Workbook workbook)
        {
            Books.Add(workbook);
            return workbook;
        }

        public IEnumerator<IWorkbook> GetEnumerator() => Books.Cast<IWorkbook>().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
