// Revit API stand-in (host program): the session as an external application sees it at start-up.
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        private readonly Application application;
        public ControlledApplication(Application application) { this.application = application; }
        public string Username => application.Username;
        public string VersionNumber => application.VersionNumber;
        public string VersionName => application.VersionName;
        public string VersionBuild => application.VersionBuild;
        public string SubVersionNumber => application.SubVersionNumber;
        public LanguageType Language => application.Language;
        public ProductType Product => application.Product;
        public string LogFilename { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "journal.0001.txt");
        public string CurrentUsersDataFolderPath => application.CurrentUsersDataFolderPath;
        public string SharedParametersFilename { get => application.SharedParametersFilename; set => application.SharedParametersFilename = value; }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened { add => application.DocumentOpened += value; remove => application.DocumentOpened -= value; }
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing { add => application.DocumentClosing += value; remove => application.DocumentClosing -= value; }
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed { add => application.DocumentClosed += value; remove => application.DocumentClosed -= value; }
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged { add => application.DocumentChanged += value; remove => application.DocumentChanged -= value; }
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated { add => application.DocumentCreated += value; remove => application.DocumentCreated -= value; }
        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing { add => application.FailuresProcessing += value; remove => application.FailuresProcessing -= value; }
        public event EventHandler<ApplicationInitializedEventArgs> ApplicationInitialized;

        /// <summary>Stand-in helper: what the host does when its start-up has finished.</summary>
        public void RaiseApplicationInitialized() => ApplicationInitialized?.Invoke(this, new ApplicationInitializedEventArgs());
    }
}
