/*
 * Runs a queued drawing import inside Revit's API context. A caller fills in the file name, the
 * template folder and name, and the two flags on the shared HandlerInstance, then raises
 * HandlerEvent. Revit later calls Execute, which passes those values to
 * ImportCommand.ImportDxfFileInSelectedFamily. Enterprise builds then clear the import-in-progress
 * flag, and TaskFinished subscribers are notified. The values stay on the single instance until
 * they are overwritten, so each import must set all of them.
 */
using Autodesk.Revit.UI;
using AlneNex.One.PointKit.Core.ExternalCommands;

namespace Support
{
    internal class ImporterEvent : IExternalEventHandler
    {
        /// <summary>
        /// The event and handler pair is static so that commands and windows reach the same
        /// instance; both start as default! and must be assigned before they are used.
        /// </summary>
        private static ExternalEvent _handlerEvent = default!;
        private static ImporterEvent _handlerInstance = default!;

        internal static ExternalEvent HandlerEvent { get => _handlerEvent; set => _handlerEvent = value; }
        internal static ImporterEvent HandlerInstance { get => _handlerInstance; set => _handlerInstance = value; }

        private string? _fileName;
        private string? _selectedFamilyTemplateName;
        private string? _selectedFamilyTemplatePath;
        private bool _isImportFamilyCenterToCenter = false;
        private bool _isOpenFamilyDocument = false;

        public string? FileName { get => _fileName; set => _fileName = value; }
        public string? SelectedFamilyTemplateName { get => _selectedFamilyTemplateName; set => _selectedFamilyTemplateName = value; }
        public string? SelectedFamilyTemplatePath { get => _selectedFamilyTemplatePath; set => _selectedFamilyTemplatePath = value; }
        public bool IsImportFamilyCenterToCenter { get => _isImportFamilyCenterToCenter; set => _isImportFamilyCenterToCenter = value; }
        public bool IsOpenFamilyDocument { get => _isOpenFamilyDocument; set => _isOpenFamilyDocument = value; }                

        public event TaskFinishedHandler? TaskFinished;

        /// <summary>
        /// Makes the shared handler and its external event. Revit only creates external events in
        /// an API context, so the commands call this before their windows open.
        /// </summary>
        internal static void HandlerParameter()
        {
            HandlerInstance = new ImporterEvent();
            HandlerEvent = ExternalEvent.Create(HandlerInstance);
        }

        public void Execute(UIApplication app)
        {
            Description.Log();

            // The null-forgiving operators mean FileName and both template values must be set
            // before the event is raised, because nothing here checks them.
            ImportCommand.ImportDxfFileInSelectedFamily(FileName!, SelectedFamilyTemplatePath!, SelectedFamilyTemplateName!, IsImportFamilyCenterToCenter, IsOpenFamilyDocument);

            // OpenFamilyDocument sets the in-progress flag to true when it opens a new family, and
            // only enterprise builds reset it here.
            if (SettingsManager.IsEnterpriseVersion)
            {
                ConfigFileHandler.IsImportInProgress(false);
            }

            // This fires even when the import failed, because ImportDxfFileInSelectedFamily
            // catches and handles its own exceptions.
            TaskFinished?.Invoke();

            Description.Log(false);
        }

        public string GetName()
        {
            return "PointKit Importer Event";
        }

        public delegate void TaskFinishedHandler();
    }
}
