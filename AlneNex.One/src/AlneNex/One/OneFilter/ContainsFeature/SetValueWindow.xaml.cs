/*
 * Lets the user search for and pick a parameter to set on the elements of the chosen containers.
 * All state lives in a SetValueViewModel built from the document, the containers and the owner
 * window. The code-behind only forwards the search text to that view model and reports selection
 * changes.
 */
using Autodesk.Revit.UI;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.ContainsFeature.Models;
using AlneNex.One.OneFilter.ContainsFeature.ViewModels;
using Syncfusion.UI.Xaml.Grid;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AlneNex.One.OneFilter.ContainsFeature
{
    /// <summary>
    /// Interaction logic for SetValueWindow.xaml
    /// </summary>
    public partial class SetValueWindow : AlneNexWindow
    {
        public SetValueWindow(UIDocument uidoc, IEnumerable<ElementsContainer> containers, Window owner)
        {
            InitializeComponent();
            this.Owner = owner;
            DataContext = new SetValueViewModel(uidoc, containers, owner);
            Title = "";
        }

        private void parametersSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            (this.DataContext as SetValueViewModel).SearchText = parameterSearchBox.Text;
            // Filtering changes the view model's parameter list, and refreshing the grid's default
            // collection view makes the grid show the new result.
            CollectionViewSource.GetDefaultView(parameterGrid.ItemsSource).Refresh();
        }

        private void paramGrid_Selected(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SetValueViewModel).ApplyButtonEnabled = true;
        }
    }
}
