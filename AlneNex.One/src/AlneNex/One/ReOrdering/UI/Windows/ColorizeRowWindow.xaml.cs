/*
 * Opens a colour picker for the given instances, handing both the list and the window to its view
 * model.
 */
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.ReOrdering.Core.Controllers;
using AlneNex.One.ReOrdering.Core.DI.Containers;
using AlneNex.One.ReOrdering.Core.Models;
using AlneNex.One.ReOrdering.Core.ViewModels;
using AlneNex.One.Revit.Services;
using System.Collections.Generic;

namespace AlneNex.One.ReOrdering.UI.Windows
{
    /// <summary>
    /// Interaction logic for ColorizeRowWindow.xaml
    /// </summary>
    public partial class ColorizeRowWindow : AlneNexWindow
    {
        public ColorizeRowWindow(List<Instance> collections)
        {
            // The owner and DataContext are set before InitializeComponent, so bindings find the
            // view model as soon as the markup loads.
            CreateBackup.AlneNexMainWindow.SetWindowOwner(this);
            DataContext = new ColorizeRowViewModel(collections,this);
            InitializeComponent();
        }
    }
}
