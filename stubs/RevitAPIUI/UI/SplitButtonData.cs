// Revit API stand-in (host program): what a split button is made from.
namespace Autodesk.Revit.UI
{
    public class SplitButtonData : PulldownButtonData
    {
        public SplitButtonData(string name, string text) : base(name, text) { }
    }
}
