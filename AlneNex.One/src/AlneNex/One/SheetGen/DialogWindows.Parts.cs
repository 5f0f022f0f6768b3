/*
 * The rest of the yes/no and clear-cache dialogs: showing them over an owner or with a width, and
 * whether the user confirmed them.
 */
using System.Windows;

namespace AlneNex.One.SheetGen
{
    public partial class YesNoWindow
    {
        public bool IsDialogCompleted { get; private set; }

        public void ShowView(Window owner)
        {
            Owner = owner;
            IsDialogCompleted = ShowDialog() == true;
        }

        public void ShowView(double width)
        {
            Width = width;
            IsDialogCompleted = ShowDialog() == true;
        }
    }

    public partial class ConfirmClearCaching
    {
        public bool IsDialogCompleted { get; private set; }

        public void ShowView(Window owner)
        {
            Owner = owner;
            IsDialogCompleted = ShowDialog() == true;
        }

        public void ShowView(double width)
        {
            Width = width;
            IsDialogCompleted = ShowDialog() == true;
        }
    }
}
