/*
 * Dialog shared by sheet renaming and new-sheet building. FeatureSource is set by the caller
 * before showing and decides the group header when the window loads. OK closes the dialog with a
 * true result.
 */
using System.Windows;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.SheetGen.DI.Interfaces;

namespace AlneNex.One.SheetGen.UI.Windows
{
    public partial class RenameSheetsWindow : AlneNexWindow, IRenameWindow
    {
        object IRenameWindow.DataContext
        {
            get => base.DataContext;
            set => base.DataContext = value;
        }
        Window IRenameWindow.Owner
        {
            get => base.Owner;
            set => base.Owner = value;
        }
        FeatureSource _featureSource;
        public FeatureSource FeatureSource
        {
            get => _featureSource;
            set
            {
                _featureSource = value;
            }
        }
        public RenameSheetsWindow()
        {
            InitializeComponent();
            this.Loaded += (_, __) => LoadedEvent();
        }

        /// <summary>
        /// Rename selects the renaming header; every other FeatureSource value falls back to the
        /// new sheets builder header. The header is set only once, on load.
        /// </summary>
        private void LoadedEvent()
        {
            SheetsGroup.Header =
                FeatureSource == FeatureSource.SheetList
                    ? Labels.PageRenamingContextNumberHeader
                    : Labels.NewSheetsBuilder;
        }

        bool? IRenameWindow.ShowDialog() => base.ShowDialog();

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }
    }
}
