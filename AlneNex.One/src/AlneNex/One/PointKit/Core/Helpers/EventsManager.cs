/*
 * Readies the import the import windows raise for the document it goes into: from a project the
 * drawing goes into a new family made from a template, in a family document into that family.
 */
using Autodesk.Revit.DB;

namespace AlneNex.One.PointKit.Core.Helpers
{
    internal static class EventsManager
    {
        internal static void PrepareImport(Document doc)
        {
            IdlePointCloudEventHandler.Instance.OpenFamilyDoc = !doc.IsFamilyDocument;
        }
    }
}
