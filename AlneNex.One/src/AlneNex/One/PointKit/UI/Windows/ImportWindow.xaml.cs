/*
 * Code-behind for the import window. It builds an ImportWindowViewModel, makes it the binding
 * source, and gives it a CloseAction that closes this window. The Browse handler asks for a folder
 * and lists the .rft files in it. It loads their names into the configuration, writes that
 * configuration to PointKitConfiguration.xml, and enables the options group. At start-up the
 * options stay disabled while the stored template path equals
 * DefaultSettings.DEFAULTFAMILYTEMPLATETEXT.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.PointKit.Enums;
using AlneNex.One.PointKit.Helpers;
using AlneNex.One.PointKit.Models;
using AlneNex.One.PointKit.ViewModels;

using AlneNex.One.Commons.WindowControl;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Services;
using Support;

namespace AlneNex.One.PointKit.UI.Windows
{
    public partial class ImportWindow : AlneNexWindow
    {
        private ImportWindowViewModel importConfigurationsVM;

        public ImportWindow()
        {
            LoggerInstance = PluginContext.LoggerInstance;
            InitializeComponent();
            PluginContext.LoggerInstance.Enter();
            PluginName = PluginContext.PluginName;
            PluginVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ImportConfigurationsVM = new ImportWindowViewModel(true);
            // DataContext must be set before the ImportConfigurations bindings in the XAML can
            // resolve. CloseAction lets the view model close this window without holding a
            // reference to it.
            DataContext = ImportConfigurationsVM;
            ImportConfigurationsVM.CloseAction = CloseWindow;
            // The stored path is compared with the shared default text, and a match is handled as
            // no template folder chosen, so the options cannot be edited yet.
            if (ImportConfigurationsVM.Configurations.SelectedFamilyTemplatePath == DefaultSettings.DEFAULTFAMILYTEMPLATETEXT)
            {
                OptionsGroup.IsEnabled = false;
            }
            else
            {
                OptionsGroup.IsEnabled = true;
            }
            PluginContext.LoggerInstance.Exit();
        }

        public ImportWindowViewModel ImportConfigurationsVM
        {
            get => importConfigurationsVM;
            set => importConfigurationsVM = value;
        }

        private void CloseWindow()
        {
            Close();
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            FolderDiaglogOptions folderDiaglogOptions = new FolderDiaglogOptions();
            // The dialog is shown modally over this window, the owner the options name.
            // FolderDialogService.Show returns the chosen folder, and a null or empty result skips
            // straight to Activate.
            folderDiaglogOptions.Window = this;
            var setupTemplatePath = FolderDialogService.Show(folderDiaglogOptions, PluginContext.LoggerInstance);

            if (!string.IsNullOrEmpty(setupTemplatePath))
            {
                // Only files directly in the folder are listed, and names lose folder and
                // extension, e.g. Templates\Wall.rft becomes Wall.
                var rftFileNames = Directory.GetFiles(setupTemplatePath, "*.rft")
                    .Select(Path.GetFileNameWithoutExtension)
                    .ToArray();
                // A folder without templates leaves the configuration unchanged and shows the
                // no-template alert instead.
                if (rftFileNames.Count() > 0)
                {
                    SelectedPathText.Text = setupTemplatePath;
                    ImportConfigurationsVM.Configurations.ImportFamilyTemplates = new List<string>(rftFileNames);
                    // The first template becomes the selection. The configuration is then saved at
                    // once, so the new list and choice are on disk even if Import is never
                    // pressed.
                    ImportConfigurationsVM.Configurations.SelectedFamilyTemplateName = rftFileNames[0];
                    XMLUtility.SerialiseInfo<ImportConfigurations>(ImportConfigurationsVM.Configurations, Path.Combine(AppSettings.ConfigurationFolder, "PointKitConfiguration.xml"));
                    // ImportFamilyTemplates raises no change notification, so the combo box is
                    // handed the new list directly. Setting SelectedIndex and then SelectedItem
                    // shows the first entry as chosen.
                    TemplateComboBox.ItemsSource = ImportConfigurationsVM.Configurations.ImportFamilyTemplates;
                    TemplateComboBox.SelectedIndex = 0;
                    TemplateComboBox.SelectedItem = ImportConfigurationsVM.Configurations.SelectedFamilyTemplateName;
                    OptionsGroup.IsEnabled = true;
                }
                else
                {
                    AlertService.ShowNoSelectionMessage(LanguageDictionary.IMPORTFAMILYNOTEMPLATEPATH);
                }
            }
            // Brings this window back to the front once the folder dialog has closed.
            Activate();
        }
    }
}
