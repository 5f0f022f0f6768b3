/*
 * Drives the import dialog: it loads ImportConfigurations from PointKitConfiguration.xml in the
 * configuration folder, where the import window saves it, falling back to defaults, and on ImportWindowCommand asks for a DXF file. Once a file is chosen it
 * raises Cancel, copies the path and configuration into the shared IdlePointCloudEventHandler
 * singleton, and raises that handler's external event. A configuration using the ONE_BRICK
 * template stops at a coming-soon message before any dialog opens.
 */
using System;
using Autodesk.Revit.UI;
using AlneNex.One.PointKit.Models;
using AlneNex.One.Commons;
using AlneNex.One.Commons.Models;
using AlneNex.One.Commons.ViewModels;
using System.IO;
using Support;

namespace AlneNex.One.PointKit.ViewModels
{
    public class ImportWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// All settings options
        /// </summary>
        private ImportConfigurations _configurations;


        /// <summary>
        /// Cancel event
        /// </summary>
        private Action _cancel = () => { };
        /// <summary>
        /// Same lock-free subscription pattern as the export view model: the swap is retried until
        /// no other thread has changed _cancel in between.
        /// </summary>
        public event Action Cancel
        {
            add
            {
                Action previous;
                Action current = this._cancel;
                do
                {
                    previous = current;
                    Action combine = previous + value;
                    current = System.Threading.Interlocked.CompareExchange(ref this._cancel, combine, previous);
                }
                while ((object)current != (object)previous);
            }
            remove
            {
                Action previous;
                Action current = this._cancel;
                do
                {
                    previous = current;
                    Action removed = previous - value;
                    current = System.Threading.Interlocked.CompareExchange(ref this._cancel, removed, previous);
                }
                while ((object)current != (object)previous);
            }
        }
        /// <summary>
        /// isOpenFamilyDoc is used only when no saved configuration is found; a loaded
        /// configuration keeps its own IsOpenFamilyDoc.
        /// </summary>
        public ImportWindowViewModel(bool isOpenFamilyDoc)
        {
            PluginContext.LoggerInstance.Log("Start " + nameof(ImportWindowViewModel) + " constructor");
            // Set default values
            this._configurations = XMLUtility.DeserialiseInfo<ImportConfigurations>(Path.Combine(AppSettings.ConfigurationFolder, "PointKitConfiguration.xml"));

            if (this.Configurations == null)
            {
                Init(isOpenFamilyDoc);
            }

            PluginContext.LoggerInstance.Log("End " + nameof(ImportWindowViewModel) + " constructor");
        }

        public ImportConfigurations Configurations
        {
            get => _configurations;
            set
            {
                if (this._configurations == value)
                {
                    return;
                }
                this._configurations = value;
                this.OnPropertyChanged(() => this.Configurations);
            }
        }

        /// <summary>
        /// The window's close: it runs when the view model raises Cancel.
        /// </summary>
        public Action CloseAction
        {
            get => _cancel;
            set => Cancel += value;
        }

        public CommandBase ImportWindowCommand => new CommandBase(this.OnImport);

        public CommandBase CancelCommand => new CommandBase(this.OnCancel);

        /// <summary>
        /// Execute import
        /// </summary>
        private void OnImport()
        {
            PluginContext.LoggerInstance.Log("Start OnImport");

            try
            {

                // The default configuration from Init uses ONE_BRICK, so unless a saved
                // configuration names another template, every import stops here. This early
                // return, like cancelling the file dialog, skips the End OnImport log line.
                if (Configurations.PerFamilyTemplate == TemplateType.ONE_BRICK)
                {
                    bool im = WpfUltility.ShowMessage(AlneNexOneMessageIds.COMING_SOON);
                    return;
                }

                else
                {

                    // Get point cloud and start import to new selected family 

                    // Show file dialog box
                    string fileName = "";
                    var openFileDialog = new System.Windows.Forms.OpenFileDialog();
                    openFileDialog.Filter = "DXF file (*.dxf)|*.dxf";
                    // Open for ACAD 
                    openFileDialog.FilterIndex = 2;
                    openFileDialog.RestoreDirectory = true;

                    // OpenFileDialog result
                    if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }

                    // Cancel subscribers are notified only after a file is chosen; dismissing the
                    // dialog leaves them untouched.
                    _cancel();
                    // Set back MSBuilderView to Modeling Tab
                    var mainUi = IdlePointCloudEventHandler.Instance.MainWindow;
                    if (mainUi != null)
                    {
                        bool settingBack = WpfUltility.SwitchTabToModeling(IdlePointCloudEventHandler.Instance.MainWindow);
                    }
                    fileName = openFileDialog.FileName;

                 
                    try
                    {
                        // All handler inputs are set before Raise. As in export, IsLocked comes
                        // from the configuration.
                        IdlePointCloudEventHandler.Instance.FileNamePath = fileName;
                        IdlePointCloudEventHandler.Instance.AssociatedPerFamilyName = Configurations.AssociatedPerFamily;
                        IdlePointCloudEventHandler.Instance.IsFixToCamera = Configurations.IsFixToCameras;
                        IdlePointCloudEventHandler.Instance.IsLocked = Configurations.IsLocked;
                        IdlePointCloudEventHandler.Instance.PerFamilyTemplate = Configurations.PerFamilyTemplate;

                        ExternalEventRequest request = IdlePointCloudEventHandler.Instance.PointCloudExternalEventRequest.Raise();
                   
                    }
                    catch (Exception ex)
                    {
                        // Errors from handler setup or Raise are caught here, so execution
                        // continues and End OnImport is still logged.
                        PluginContext.LoggerInstance.Log(ex);
                        bool isSucceeded = WpfUltility.ShowMessage(ex.Message);

                    }
                
                }
            }
            catch (Exception ex)
            {
                PluginContext.LoggerInstance.Log(ex); 
                bool isSucceeded = WpfUltility.ShowMessage(ex.Message);
            }
            PluginContext.LoggerInstance.Log("End OnImport");
        }


        private void OnCancel()
        {
            // Notifies Cancel subscribers; _cancel is never null, so no check is needed.
            _cancel();
        }


        /// <summary>
        /// Init Settings variables
        /// </summary>
        private void Init(bool isOpenFamilyDoc)
        {
            // Assigned through the property so PropertyChanged is raised, then filled through the
            // backing field.
            this.Configurations = new ImportConfigurations();
            this._configurations.AssociatedPerFamily = "Metric Generic Model";
            this._configurations.IsLocked = true;
            this._configurations.IsFixToCameras = false;
            this._configurations.PerFamilyTemplate = TemplateType.ONE_BRICK;
            this._configurations.IsOpenFamilyDocument = isOpenFamilyDoc;
        }
    }
}
