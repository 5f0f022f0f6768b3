/*
 * Dialog for colouring rows that binds to a ColorizeRowViewModel built from the element
 * collections and the window itself, then applies the Revit language and the preferred accent
 * colour once loaded.
 */
using System.Collections.Generic;
using System.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.OneFilter.VisualizeFeature.Models;
using AlneNex.One.OneFilter.VisualizeFeature.ViewModels;

namespace AlneNex.One.OneFilter.VisualizeFeature.UI.Windows
{
    public partial class ColorizeRowWindow : AlneNexWindow
    {
        public ColorizeRowWindow(List<ElementsCollection> collections)
        {
            // The data context is set before InitializeComponent, so bindings declared in XAML
            // find the view model as soon as they are created.
            DataContext = new ColorizeRowViewModel(collections, this);

            InitializeComponent();
        }

        private void wndReports_Loaded(object sender, RoutedEventArgs e)
        {
            CommonUtils.ApplyRevitLangIfExist(this);
            CommonUtils.ApplyAccent(Commons.Constants.Preferences.GetAccentColor());
        }
    }
}
