// Revit API stand-in (host program): a button that drops down a list of push buttons.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public class PulldownButton : RibbonButton
    {
        protected readonly List<PushButton> buttons = new List<PushButton>();
        public override RibbonItemType ItemType => RibbonItemType.PulldownButton;

        public PushButton AddPushButton(PushButtonData buttonData)
        {
            var button = (PushButton)From(buttonData, Panel);
            buttons.Add(button);
            if (Mirror is Autodesk.Windows.RibbonSplitButton split)
                split.Items.Add(button.AdWindowsItem(Mirror.Id + "%" + buttonData.Name));
            return button;
        }
        public void AddSeparator() { }
        public IList<PushButton> GetItems() => buttons.ToList();
    }
}
