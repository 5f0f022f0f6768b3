/*
 * The dialog's answer and its modal showing over an owner window: result stays null until OK
 * sets it.
 */
using System.Windows;

namespace AlneNex.One.Revit.GroupHelper
{
    public partial class GroupOption
    {
        public bool? result;

        public bool? ShowDialog(Window owner)
        {
            Owner = owner;
            return ShowDialog();
        }
    }
}
