/*
 * Holds a health window, its view model and the parent main window, all set once in the
 * constructor and kept readonly; the class exposes nothing that uses them.
 */
using AlneNex.One.FamilyReviser.UI.UserControls;
using AlneNex.One.FamilyReviser.UI.Windows;
using AlneNex.One.FamilyReviser.ViewModels;

namespace Support
{
    internal partial class HealthWindowHost
    {
        #region Private & Readonly Fields

        private readonly HealthWindowViewModel _viewModel;
        private readonly HealthWindow _healthWindow;
        private readonly MainWindow _mainWindow;

        #endregion

        #region Public Constructor

        public HealthWindowHost(HealthWindowViewModel healthWindowViewModel, HealthWindow healthWindow, MainWindow parent)
        {
            _mainWindow = parent;
            _viewModel = healthWindowViewModel;
            _healthWindow = healthWindow;
        }

        #endregion
    }
}
