// Revit API stand-in (host program): a button that runs an external command.
namespace Autodesk.Revit.UI
{
    public class PushButton : RibbonButton
    {
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; } = string.Empty;
        public override RibbonItemType ItemType => RibbonItemType.PushButton;
    }
}
