/*
 * Hosts five tabs of family tools (export, import, edit, worksets, health) and swaps the footer
 * buttons' labels and visibility to suit the selected tab. Changing tab calls that tab control's
 * Initialize with the document and this window, then refreshes the selected tab's view model,
 * which also happens whenever the window is activated. Remembered settings are read from an XML
 * file in the profile directory before any tab is shown, and written back on close after the
 * shared handlers' cancel flags are raised. A static property exposes the open window to other
 * code until it closes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Autodesk.Revit.UI;
using AlneNex.One.Commons.Helpers;
using AlneNex.One.FamilyReviser.Helpers;
using AlneNex.One.Commons.WindowControl;
using AlneNex.One.FamilyReviser.Handlers;
using AlneNex.One.FamilyReviser.UI.UserControls;
using AlneNex.One.LanguageDictionary;
using System.Xml.Serialization;
using AlneNex.One.FamilyReviser.Models;
using AlneNex.One.FamilyReviser.ViewModels;

namespace AlneNex.One.FamilyReviser.UI.Windows
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : AlneNexWindow
    {
        /// <summary>
        /// The document passed to every tab's Initialize; also queried for family, workshare and
        /// editability state.
        /// </summary>
        private readonly UIDocument _uiDoc;

        public MainWindow(UIDocument uiDoc) : base(LogHelper.Logger)
        {
            _uiDoc = uiDoc;
            InitializeComponent();
            // Set before settings are loaded, so the static reference is available during the rest
            // of construction.
            CurrentMainWindow = this;
            Title = "";
            // Fills AutoRemember.Instance before any tab's Initialize can run.
            DeserializeAutoRemember();
            // Either condition alone hides the worksets tab: family documents and non-workshared
            // projects have no worksets to assign.
            if (uiDoc.Document.IsFamilyDocument || !uiDoc.Document.IsWorkshared)
            {
                worksetsTabItem.Visibility = Visibility.Collapsed;
            }
        }

        //Properties
        internal static MainWindow CurrentMainWindow { get; set; }

        //events
        private void tabMainControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from ComboBoxes and DataGrids inside the tabs; only
            // events raised by a TabControl are handled, so picking a row or combo item does not
            // re-run tab setup.
            if (e.OriginalSource is not TabControl) return;

            // Indexes follow the TabItem order: 0 export, 1 import, 2 edit, 3 worksets, 4 health.
            if (tabMainControl.SelectedIndex == 0)
            {
                primaryButton.Visibility = Visibility.Visible;
                secondaryButton.Visibility = Visibility.Collapsed;
                primaryButton.Content = LangDictFR.Export;
                exportToExcelButton.Visibility = Visibility.Collapsed;
            }
            else if (tabMainControl.SelectedIndex == 1)
            {
                primaryButton.Visibility = Visibility.Visible;
                secondaryButton.Visibility = Visibility.Collapsed;
                primaryButton.Content = LangDictFR.Import;
                exportToExcelButton.Visibility = Visibility.Collapsed;
            }
            else if (tabMainControl.SelectedIndex == 2)
            {
                primaryButton.Visibility = Visibility.Visible;
                secondaryButton.Visibility = Visibility.Visible;
                primaryButton.Content = LangDictFR.Apply;
                exportToExcelButton.Visibility = Visibility.Collapsed;
            }
            else if (tabMainControl.SelectedIndex == 3)
            {
                primaryButton.Visibility = Visibility.Visible;
                secondaryButton.Visibility = Visibility.Visible;
                primaryButton.Content = LangDictFR.Apply;
                exportToExcelButton.Visibility = Visibility.Collapsed;
            }
            else if (tabMainControl.SelectedIndex == 4)
            {
                // On the health tab only the Run button and the Excel export button are shown.
                primaryButton.Visibility = Visibility.Visible;
                secondaryButton.Visibility = Visibility.Collapsed;
                secondaryButton.Content = Properties.Resources.B_EXPORT_TO_PDF;
                primaryButton.Content = LangDictFR.RunHealthCheck;
                exportToExcelButton.Visibility = Visibility.Visible;
            }

            // Initialize runs before RefreshTab so the view model is already the DataContext;
            // otherwise the cast in RefreshTab yields null and the refresh is skipped on first
            // selection.
            TabChangedEvent(tabMainControl.SelectedIndex);
            RefreshTab();
        }

        private void DiRootsWindow_Closed(object sender, EventArgs e)
        {
            // Flags on the shared handler instances are raised so queued or running work that
            // checks them can stop once the window is gone.
            ExportEventHandler.Instance.IsCancelled = true;
            ImportEventHandler.Instance.IsCancelled = true;
            EditEventHandler.Instance.IsCancelled = true;
            WorkSetEventHandler.Instance.IsCancelled = true;
            // Dropped: saving the health tab's view filters (FilterSettings.SaveViewFilters); the health view model has no filters and AutoRemember no place for them.
            editWindow.ClearCache();
            SerializeAutoRemember();
            // Cleared last so the static property never points at a closed window.
            CurrentMainWindow = null;
        }

        //methods
        private void TabChangedEvent(int value)
        {
            // Index 3 has no branch here; the worksets tab is initialized by its mouse-down
            // handler instead.
            if (value == 0)
            {
                exportWindow.Initialize(_uiDoc, this);
            }
            else if (value == 1)
            {
                importWindow.Initialize(_uiDoc, this);
            }
            else if (value == 2)
            {
                editWindow.Initialize(_uiDoc, this);
            }
            else if (value == 4)
            {
                healthWindow.Initialize(_uiDoc, this);
            }
        }

        private void DiRootsWindow_Activated(object sender, EventArgs e)
        {
            // Activated fires each time the window regains focus, so the selected tab is refreshed
            // whenever the user comes back to it.
            RefreshTab();
        }

        private void RefreshTab()
        {
            try
            {
                // The health tab (index 4) has no case and is not refreshed here.
                switch (tabMainControl.SelectedIndex)
                {
                    case 0:
                        (exportWindow.DataContext as ExportViewModel)?.RefreshTab();
                        break;
                    case 1:
                        (importWindow.DataContext as ImportViewModel)?.RefreshTab();
                        break;
                    case 2:
                        (editWindow.DataContext as EditWindowViewModel)?.RefreshTab();
                        break;
                    case 3:
                        (worksetWindow.DataContext as WorkSetViewModel)?.RefreshTab();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged rather than rethrown because this runs from window events, where an
                // exception would reach the UI dispatcher.
                LogHelper.Logger.Error(ex);
            }
        }

        public string GetProfileDirectory()
        {
            // The profile directory is the folder holding the add-in's data file; the settings XML
            // lives beside it.
            return Path.GetDirectoryName(typeof(MainWindow).Assembly.Location);
        }

        public bool SerializeAutoRemember()
        {
            var rememberXmlPath = this.GetProfileDirectory() + "\\auto_remember.xml";
            try
            {
                var serializer = new XmlSerializer(typeof(AutoRemember));
                var ns = new XmlSerializerNamespaces();
                // An empty prefix and namespace stop the serializer writing the default xsi and
                // xsd declarations on the root element.
                ns.Add("", "");
                // StreamWriter overwrites any earlier file at this path.
                using (TextWriter writer = new StreamWriter(rememberXmlPath))
                {
                    serializer.Serialize(writer, AutoRemember.Instance, ns);
                    writer.Close();
                }
                // True on success, false after logging any failure; the close handler ignores the
                // result.
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
                return false;
            }
        }

        public void DeserializeAutoRemember()
        {
            try
            {
                // Defaults are set first, so a missing file or a failed read still leaves a
                // non-null AutoRemember.
                AutoRemember.Instance = new AutoRemember();
                var rememberXmlPath = this.GetProfileDirectory() + "\\auto_remember.xml";
                // No file yet, as on first use, keeps the defaults.
                if (File.Exists(rememberXmlPath))
                {
                    var mySerializer = new XmlSerializer(typeof(AutoRemember));
                    using StreamReader reader = new StreamReader(rememberXmlPath);
                    // Assigned only after deserializing succeeds; if it throws, the defaults from
                    // above remain.
                    AutoRemember.Instance = (AutoRemember)mySerializer.Deserialize(reader);
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }
        }

        private void tabWorksets_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When the document is not editable the user is asked first; answering no returns
            // before the worksets tab is initialized.
            if (_uiDoc.Document.IsReadOnly)
            {
                if (FamilyReviserModeless.MessageBoxShow("Do you want to sync before Reload?", Title, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                {
                    return;
                }
                // Dropped: Document.EditWorkset("Shared Levels and Grids", "Workset1"); no file says whether it renames, checks out or syncs those worksets.
            }

            try
            {
                // Initialized before the index is set, so the SelectionChanged that follows finds
                // a view model to refresh.
                worksetWindow.Initialize(_uiDoc, this);
                tabMainControl.SelectedIndex = 3;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Error(ex);
            }
        }

        private void btnExportToExcel_Click(object sender, RoutedEventArgs e)
        {
            // The view model is read from the button's own DataContext; if that is not a
            // HealthWindowViewModel, nothing happens.
            var healthViewModel = ((FrameworkElement)sender).DataContext as HealthWindowViewModel;
            healthViewModel?.ApplyFamilyTypes();
        }

        protected override void ApplyLicense(bool isLicenseValid)
        {
            // Only the health tab depends on the licence; the other tabs stay enabled.
            healthTabItem.IsEnabled = isLicenseValid;
        }
    }
}
