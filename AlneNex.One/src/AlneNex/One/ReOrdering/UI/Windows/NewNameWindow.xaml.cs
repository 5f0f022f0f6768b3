/*
 * Asks the user for a new selection name; the caller supplies the view model through SetViewModel
 * before showing the window.
 */
using AlneNex.Commons.Profiles.UI.ValidationRules;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core;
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

        /// <summary>
        /// The name typed into the view model given through SetViewModel.
        /// </summary>
        public string NewName
        {
            get => (DataContext as INewSelectionName)?.SelectionName;
            set { if (DataContext is INewSelectionName vm) vm.SelectionName = value; }
        }

        public NewNameWindow()
        {
            // Sets the owner before the markup loads, as the other windows do.
            ReOrderingManager.SetWindowOwner(this);
            InitializeComponent();
        }
    }
}
