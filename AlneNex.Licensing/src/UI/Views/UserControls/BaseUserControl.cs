using System.Windows;
using System.Windows.Controls;
using AlneNex.Licensing.Language;

namespace AlneNex.Licensing.UI.Views.UserControls
{
    public class BaseUserControl : UserControl
    {
        public BaseUserControl()
        {
            this.Loaded += BaseUserControl_Loaded;
        }

        private void BaseUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LocalizationProvider.ReplaceLanguageDictionary(this.Resources.MergedDictionaries);
            this.UpdateLayout();
        }
    }
}
