// Revit API stand-in (host program): the current view/sheet set of the print settings; its sets are elements of the document.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewSheetSetting : APIObject
    {
        private readonly Document document;
        internal ViewSheetSetting(Document document) { this.document = document; }
        public IViewSheetSet CurrentViewSheetSet { get; set; } = new InSessionViewSheetSet();
        public InSessionViewSheetSet InSession { get; } = new InSessionViewSheetSet();
        public ViewSet AvailableViews { get { var set = new ViewSet(); foreach (var v in document.AllElements.OfType<View>().Where(v => !v.IsTemplate)) set.Insert(v); return set; } }

        public bool SaveAs(string newName)
        {
            if (document.AllElements.OfType<ViewSheetSet>().Any(s => s.Name == newName)) throw new Exceptions.InvalidOperationException("The name is already in use.");
            var set = document.Add(new ViewSheetSet { Name = newName, Views = CopyOf(CurrentViewSheetSet.Views) });
            CurrentViewSheetSet = set;
            return true;
        }
        public bool Save()
        {
            if (CurrentViewSheetSet is ViewSheetSet saved) return true;
            return false;
        }
        public bool Rename(string newName) { if (CurrentViewSheetSet is ViewSheetSet saved) { saved.Name = newName; return true; } return false; }
        public bool Delete() { if (CurrentViewSheetSet is ViewSheetSet saved) { document.Delete(saved.Id); CurrentViewSheetSet = InSession; return true; } return false; }
        public bool Revert() => true;

        private static ViewSet CopyOf(ViewSet views) { var copy = new ViewSet(); foreach (View v in views) copy.Insert(v); return copy; }
    }
}
