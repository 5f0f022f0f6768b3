/*
 * Asks the user for a new selection name; the caller supplies the view model through SetViewModel
 * before showing the window.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core.DI.Interfaces;
using AlneNex.One.ReOrdering.Core.ViewModels;
using AlneNex.One.Revit.Services;

namespace AlneNex.One.ReOrdering.UI.Windows
{
    /// <summary>
    /// Interaction logic for NewNameWindow.xaml
    /// </summary>
    public partial class NewNameWindow : AlneNexWindow, INewName
    {
        public void SetViewModel(INewSelectionName vm)
        {
            DataContext = vm;
        }
        public NewNameWindow()
        {
            // Sets the owner before the markup loads, as the other windows do.
            CreateBackup.AlneNexMainWindow.SetWindowOwner(this);
            InitializeComponent();
        }
    }
}
