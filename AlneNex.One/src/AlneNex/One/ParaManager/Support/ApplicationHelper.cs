/*
 * The session-side steps of the family branch of CreateParameterEventHandler: the path of the
 * family being edited and loading it again into the open projects that use it. Written from that
 * caller, under the namespace its alias names.
 */
using System.Linq;
using Autodesk.Revit.DB;
using RevitApplication = Autodesk.Revit.ApplicationServices.Application;

namespace AlneNex.One.ParaManager.Utilities
{
    internal static class applicationHelper
    {
        /// <summary>The path of the family document the tool works on (the session's family document).</summary>
        internal static string CurrentDocumentPath(RevitApplication application) =>
            application.Documents.Cast<Document>().FirstOrDefault(d => d.IsFamilyDocument)?.PathName ?? string.Empty;

        /// <summary>Loads the family document at the path into every open project that holds a family of its name, overwriting it.</summary>
        internal static void ReloadFamily(RevitApplication application, string familyPath)
        {
            var familyDocument = application.Documents.Cast<Document>().FirstOrDefault(d => d.IsFamilyDocument && d.PathName == familyPath);
            if (familyDocument == null)
            {
                return;
            }
            foreach (var project in application.Documents.Cast<Document>().Where(d => !d.IsFamilyDocument).ToList())
            {
                var loaded = new FilteredElementCollector(project).OfClass(typeof(Family)).Cast<Family>().Any(f => f.Name == familyDocument.Title);
                if (loaded)
                {
                    familyDocument.LoadFamily(project, new OverwriteFamilyLoadOptions());
                }
            }
        }

        private sealed class OverwriteFamilyLoadOptions : IFamilyLoadOptions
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
