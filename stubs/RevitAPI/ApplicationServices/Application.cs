// Revit API stand-in (host program): the running Revit session (without UI): its documents, settings and events.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application : IDisposable
    {
        private DefinitionFile sharedParameterFile;
        private string sharedParametersFilename = string.Empty;

        public Application() { Create = new Creation.Application(); }

        public string Username { get; set; } = Environment.UserName;
        public string VersionNumber { get; set; } = "2025";
        public string VersionName { get; set; } = "Autodesk Revit 2025";
        public string VersionBuild { get; set; } = "25.0.0.0";
        public string SubVersionNumber { get; set; } = "2025.0";
        public LanguageType Language { get; set; } = LanguageType.English_USA;
        public ProductType Product { get; set; } = ProductType.Revit;
        public double ShortCurveTolerance => 1.0 / 256.0;
        public double VertexTolerance => 0.0005;
        public Creation.Application Create { get; }
        public DocumentSet Documents { get; } = new DocumentSet();
        public string CurrentUsersDataFolderPath { get; set; } = System.IO.Path.GetTempPath();
        public string CurrentUserAddinsLocation { get; set; } = System.IO.Path.GetTempPath();
        public string AllUsersAddinsLocation { get; set; } = System.IO.Path.GetTempPath();
        public string FamilyTemplatePath { get; set; } = System.IO.Path.GetTempPath();
        public bool IsValidObject => true;

        public string SharedParametersFilename
        {
            get => sharedParametersFilename;
            set { sharedParametersFilename = value ?? string.Empty; sharedParameterFile = null; }
        }

        /// <summary>The shared parameter file named by SharedParametersFilename; null when none is named.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(sharedParametersFilename)) return null;
            return sharedParameterFile ??= new DefinitionFile(sharedParametersFilename);
        }

        /// <summary>Stand-in: the open document of the session with that path, else a new one (what opening a file gives), added to Documents.</summary>
        public Document OpenDocumentFile(string fileName)
        {
            foreach (Document d in Documents) if (d.PathName == fileName && d.IsValidObject) return d;
            var doc = new Document(System.IO.Path.GetFileNameWithoutExtension(fileName), fileName.EndsWith(".rfa", StringComparison.OrdinalIgnoreCase))
            { PathName = fileName, Application = this };
            AddDocument(doc);
            return doc;
        }

        public Document NewFamilyDocument(string templateFileName)
        {
            var doc = new Document("Family1", true) { Application = this };
            AddDocument(doc);
            return doc;
        }

        public Document NewProjectDocument(string templateFileName)
        {
            var doc = new Document("Project1") { Application = this };
            AddDocument(doc);
            return doc;
        }

        /// <summary>Stand-in helper: makes the document part of this session and raises DocumentOpened.</summary>
        public void AddDocument(Document document)
        {
            document.Application = this;
            if (!Documents.Contains(document)) Documents.Insert(document);
            DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(document));
        }

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentSavingEventArgs> DocumentSaving;
        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;

        /// <summary>Stand-in helper: tells the DocumentChanged subscribers of a change.</summary>
        public void RaiseDocumentChanged(DocumentChangedEventArgs args) => DocumentChanged?.Invoke(this, args);
        /// <summary>Stand-in helper: closes the document of this session, raising DocumentClosing and DocumentClosed.</summary>
        public void CloseDocument(Document document)
        {
            DocumentClosing?.Invoke(this, new DocumentClosingEventArgs(document));
            Documents.Erase(document);
            document.Close(false);
            DocumentClosed?.Invoke(this, new DocumentClosedEventArgs(document));
        }

        public void Dispose() { }
    }
}
