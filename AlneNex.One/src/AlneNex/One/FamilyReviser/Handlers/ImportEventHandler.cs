/*
 * Loads the family files chosen on the import tab into the active document, when Revit runs the
 * external event. A family already in the document is overwritten with the file's version. A file
 * that fails to load is logged and skipped. LevelChangedEventHandler reports progress and
 * LevelChangedEventHandlerFail ends every run.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AlneNex.One.FamilyReviser.Models;

namespace AlneNex.One.FamilyReviser.Handlers
{
    public class ImportEventHandler : IExternalEventHandler
    {
        public static ImportEventHandler Instance { get; } = new ImportEventHandler();

        public static ExternalEvent ExternalEvent { get; private set; }

        public static void Register() => ExternalEvent ??= ExternalEvent.Create(Instance);

        public event Action<int, string> LevelChangedEventHandler;
        public event Action LevelChangedEventHandlerFail;

        public bool IsCancelled { get; set; }

        private List<ImportFileInfo> _files = new List<ImportFileInfo>();

        /// <summary>
        /// Takes the files for the next run.
        /// </summary>
        public void ImporterF(List<ImportFileInfo> files) => _files = files ?? new List<ImportFileInfo>();

        public void Execute(UIApplication app)
        {
            try
            {
                Document doc = app.ActiveUIDocument.Document;
                using (var transaction = new Transaction(doc, nameof(ImportEventHandler)))
                {
                    transaction.Start();
                    for (int i = 0; i < _files.Count && !IsCancelled; i++)
                    {
                        LevelChangedEventHandler?.Invoke(i * 100 / _files.Count, _files[i].FamilyName);
                        try
                        {
                            doc.LoadFamily(_files[i].FilePath, new OverwriteFamilyLoadOptions(), out Family family);
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine(ex);
                        }
                    }
                    transaction.Commit();
                }
            }
            finally
            {
                LevelChangedEventHandlerFail?.Invoke();
            }
        }

        public string GetName() => nameof(ImportEventHandler);

        /// <summary>
        /// A family found in the document takes the file's version and its parameter values.
        /// </summary>
        private class OverwriteFamilyLoadOptions : IFamilyLoadOptions
        {
            public bool OnFamilyFound(bool familyInUse, out bool overwriteParameterValues)
            {
                overwriteParameterValues = true;
                return true;
            }

            public bool OnSharedFamilyFound(Family sharedFamily, bool familyInUse, out FamilySource source, out bool overwriteParameterValues)
            {
                source = FamilySource.Family;
                overwriteParameterValues = true;
                return true;
            }
        }
    }
}
