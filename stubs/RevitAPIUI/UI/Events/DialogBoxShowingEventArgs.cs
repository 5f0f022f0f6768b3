// Revit API stand-in (host program): a Revit dialog is about to show.
namespace Autodesk.Revit.UI.Events
{
    public class DialogBoxShowingEventArgs : Autodesk.Revit.DB.Events.RevitAPIPreEventArgs
    {
        public DialogBoxShowingEventArgs(string dialogId) { DialogId = dialogId; }
        public string DialogId { get; }
        public bool OverrideResult(int resultCode) { Result = resultCode; return true; }
        internal int Result { get; private set; }
    }
}
