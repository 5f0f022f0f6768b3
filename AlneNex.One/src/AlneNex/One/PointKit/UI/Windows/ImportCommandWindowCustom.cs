/*
 * The import window of a family document: the drawing goes into the open family, so the family
 * template choice of the project's import window is hidden.
 */
using System.Windows;

namespace AlneNex.One.PointKit.UI.Windows
{
    public class ImportCommandWindowCustom : ImportWindow
    {
        public ImportCommandWindowCustom()
        {
            ImportConfigurationsVM.Configurations.IsOpenFamilyDocument = false;
            BrowseButton.Visibility = Visibility.Collapsed;
            SelectedPathText.Visibility = Visibility.Collapsed;
            OptionsGroup.Visibility = Visibility.Collapsed;
        }
    }
}
