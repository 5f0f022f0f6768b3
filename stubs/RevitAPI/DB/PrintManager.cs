// Revit API stand-in (host program): printing settings of a document (its view/sheet sets); printing itself does nothing here.
namespace Autodesk.Revit.DB
{
    public class PrintManager : APIObject
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, ViewSheetSetting> Settings = new System.Runtime.CompilerServices.ConditionalWeakTable<Document, ViewSheetSetting>();
        private readonly Document document;
        internal PrintManager(Document document) { this.document = document; }
        public ViewSheetSetting ViewSheetSetting => Settings.GetValue(document, d => new ViewSheetSetting(d));
        public PrintRange PrintRange { get; set; } = PrintRange.Current;
        public string PrinterName { get; private set; } = string.Empty;
        public bool PrintToFile { get; set; }
        public string PrintToFileName { get; set; } = string.Empty;
        public bool CombinedFile { get; set; }
        public void SelectNewPrintDriver(string printerName) { PrinterName = printerName; }
        public void Apply() { }
        public bool SubmitPrint() => true;
        public bool SubmitPrint(View view) => true;
    }

    public enum PrintRange { Current = 0, Visible = 1, Select = 2 }
}
