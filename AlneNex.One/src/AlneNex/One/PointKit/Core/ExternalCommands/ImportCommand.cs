/*
 * Opens the import window and performs the import it leads to. Execute prepares the plugin context
 * and shared handler, then shows a modal window: a custom one in family documents and the standard
 * one in projects. The import itself goes through ImporterEvent into
 * ImportDxfFileInSelectedFamily. That method can first call OpenFamilyDocument, which builds a
 * family from the chosen .rft template, saves it under a numbered name in a temp folder and
 * activates it. It then imports the drawing in meters into the active document's active view. Both
 * static methods read _uiApplication, which must be set before they run.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using AlneNex.One.Commons.Core.Base;
using AlneNex.One.PointKit.Core.Helpers;
using AlneNex.One.PointKit.UI.Windows;
using AlneNex.One.PointKit.Models;
using Support;
using System;
using System.IO;
using System.Linq;

namespace AlneNex.One.PointKit.Core.ExternalCommands
{
    [Transaction(TransactionMode.Manual)]
    public class ImportCommand : ExternalCommandBase
    {
        /// <summary>
        /// These are static because the static import helpers cannot reach the instance member
        /// _uiApp.
        /// </summary>
        private static UIApplication uiApplication;
        private static Document document;
        internal static UIApplication _uiApplication { get => uiApplication; set => uiApplication = value; }
        private static Document _document { get => document; set => document = value; }

        public ImportCommand()
        {
            _pluginInfo = new()
            {
                GUID = GUIDProvider.GetImportGuid(),
                GroupGuid = nameof(Description)
            };
        }
        public override Result Execute()
        {
            var uiDoc = _uiApp.ActiveUIDocument;
            RevitDocument.UpdateActiveUIApplication(_uiApp);

            Description.Log();

            var doc = uiDoc.Document;
            PluginContext.Initialize(uiDoc, "PointKit", _uiApp);

            // Both branches make the same preparatory calls, and only the window type differs
            // between family and project documents.
            if (doc.IsFamilyDocument)
            {
                ImporterEvent.HandlerParameter();
                EventsManager.PrepareImport(doc);

                //open ImportCommandWindow
                ImportCommandWindowCustom window = new();

                //set parent of window as mainwindow
                Utilities.SetWindowOwner(uiDoc.Application, window);
                // ShowDialog blocks until the window closes, so the logging and Succeeded below
                // follow the window closing, not any work the window started.
                window.ShowDialog();
            }
            else
            {
                ImporterEvent.HandlerParameter();

                EventsManager.PrepareImport(doc);

                //open ImportCommandWindow
                ImportWindow window = new();

                //set parent of window as mainwindow
                Utilities.SetWindowOwner(uiDoc.Application, window);
                window.ShowDialog();                
            }

            Description.Log(false);
            return Result.Succeeded;
        }
       

        internal static void ImportDxfFileInSelectedFamily(string fileName, string selectedFamilyTemplatePath,
                                                                   string selectedFamilyTemplateName, bool isImportFamilyCenterToCenter, bool isOpenFamilyDocument)
        {
            try
            {
                Description.Log();
                var success = true;

                // The template path is the folder plus "<name>.rft", so folder C:\T and name
                // "Generic Model" give C:\T\Generic Model.rft; a false result stops the import.
                // When the flag is off, the drawing goes into the document that is already active.
                if(isOpenFamilyDocument) success = OpenFamilyDocument(Path.Combine(selectedFamilyTemplatePath, $"{selectedFamilyTemplateName}.rft"), fileName);

                bool isDxfImported = false;
                if (success)
                {
                    DWGImportOptions dwgImportOptions = new();

                    // Centered places the drawing center to center, and Origin aligns its origin
                    // with the document's origin.
                    if (isImportFamilyCenterToCenter) dwgImportOptions.Placement = ImportPlacement.Centered;
                    else dwgImportOptions.Placement = ImportPlacement.Origin;

                    // With ThisViewOnly false, the drawing is imported into the model rather than
                    // into the view alone.
                    dwgImportOptions.ThisViewOnly = false;

                    // This is read after OpenFamilyDocument, so when a family was opened it is the
                    // new family's active view, which is the "{3D}" view if one was found.
                    View view = _uiApplication.ActiveUIDocument.Document.ActiveView;

                    // Units are fixed to meters whatever the drawing file uses.
                    dwgImportOptions.Unit = ImportUnit.Meter;

                    ElementId id = ElementId.InvalidElementId;

                    // If Start, Import or Commit throws, the error is logged and handled here, and
                    // isDxfImported stays false, so no success message is shown.
                    using Transaction transaction = new(_uiApplication.ActiveUIDocument.Document);
                    try
                    {
                        transaction.SetName("PointKit_Import");
                        var d = transaction.Start();

                        isDxfImported = _uiApplication.ActiveUIDocument.Document.Import(fileName, dwgImportOptions, view, out id);

                        var result = transaction.Commit();
                    }                    
                    catch (Exception ex)
                    {
                        if (transaction.GetStatus() == TransactionStatus.Started) transaction.RollBack();
                        Description.Log(ex);
                        ExceptionHandler.Handle(Constants.FamilyName_PointKit, ex, true);
                    }

                    if (isDxfImported)
                    {
                        // The success message is modeless and owned by Utilities.ActiveWindow, so
                        // it does not block.
                        bool result = Notifier.ShowMessageModeless(LanguageDictionary.TaskDialogMessageImportSuccessful, Utilities.ActiveWindow);
                    }
                }                
            }
            catch (Exception ex)
            {
                // This outer handler covers OpenFamilyDocument and the option setup; errors are
                // handled rather than rethrown, so ImporterEvent always goes on to its cleanup.
                Description.Log(ex);
                ExceptionHandler.Handle(Constants.FamilyName_PointKit, ex, true);
            }
            Description.Log(false);
        }

        /// <summary>
        /// Returns false with a message when the template path is empty or the file is missing, and
        /// false after handling any exception. Otherwise it returns true once the template exists
        /// and no step threw.
        /// </summary>
        internal static bool OpenFamilyDocument(string selectedFamilyTemplatePath, string fileName)
        {
            try
            {
                Description.Log();
                if (!string.IsNullOrEmpty(selectedFamilyTemplatePath))
                {
                    if (File.Exists(selectedFamilyTemplatePath))
                    {
                        Document document = _uiApplication.ActiveUIDocument.Application.Application.NewFamilyDocument(selectedFamilyTemplatePath);

                        if (document != null)
                        {
                            string projectsSpecificFolder = Path.Combine(Environment.
                                                        GetFolderPath(Environment.SpecialFolder.MyDocuments), "AlneNex", Constants.FamilyName_PointKit, "Temp");
                            if (!Directory.Exists(projectsSpecificFolder))
                            {
                                _ = Directory.CreateDirectory(projectsSpecificFolder);
                            }

                            string tempFamilyName = Path.GetFileNameWithoutExtension(fileName);

                            // Matching temp files are counted before they are deleted so numbering
                            // keeps climbing. For example, with scan(1).rfa and scan(2).rfa
                            // present, the count is 2 and the loop first tries scan(3).rfa,
                            // stepping on while that name still exists.
                            int previousVersions = Utilities.GetTempFamilyFiles().Count(f => f.Contains(tempFamilyName));
                            Utilities.DeleteFiles(Utilities.GetTempFamilyFiles(), tempFamilyName);

                            string savedFamilyFilePath;
                            do
                            {
                                previousVersions++;
                                savedFamilyFilePath = Path.Combine(projectsSpecificFolder, tempFamilyName) + "(" + previousVersions + ").rfa";
                            } while (File.Exists(savedFamilyFilePath));

                            // Saving gives the new family a file path, so it can be closed and
                            // then reopened and activated from that path.
                            document.SaveAs(savedFamilyFilePath);

                            // The in-progress flag is raised before the switch of documents;
                            // ImporterEvent clears it after the import in enterprise builds.
                            ConfigFileHandler.IsImportInProgress(true);

                            bool result = document.Close();

                            UIDocument uiDocument = _uiApplication.OpenAndActivateDocument(savedFamilyFilePath);
                            // After activation, ActiveUIDocument is the new family. Its view named
                            // "{3D}" is made active so that the following import targets that
                            // view.
                            var views3D = new FilteredElementCollector(_uiApplication.ActiveUIDocument.Document)
                                .OfClass(typeof(View3D))
                                .Where(e => e.Name == "{3D}")
                                .ToList();

                            if (views3D.Count > 0)
                            {
                                View3D? view = Utilities.GetView3D(views3D[0]);

                                if (view != null) 
                                    _uiApplication.ActiveUIDocument.ActiveView = view;
                            }
                        }
                        return true;
                    }
                    else 
                    {
                        bool result = Notifier.ShowMessage(LanguageDictionary.TaskDialogMessageInvalidFamilyTemplate);
                        return false;
                    }
                }
                else
                {
                    bool result = Notifier.ShowMessage(LanguageDictionary.TaskDialogMessageInvalidFamilyTemplate);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // A handled exception falls through to the final return false.
                ExceptionHandler.Handle(Constants.FamilyName_PointKit, ex, true);
            }
            Description.Log(false);
            return false;
        }
    }
}
