// Revit API stand-in (host program): the kinds of ribbon items.
namespace Autodesk.Revit.UI
{
    public enum RibbonItemType { PushButton = 0, PulldownButton = 1, SplitButton = 2, ToggleButton = 3, RadioButtonGroup = 4, ComboBoxMember = 5, ComboBox = 6, TextBox = 7 }
}
