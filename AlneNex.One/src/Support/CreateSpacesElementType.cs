/*
 * Creates a new unplaced space on the given phase in the document that CreateBase supplies; as a
 * model change, this must run inside an open transaction.
 */
using AlneNex.One.Revit;
using AlneNex.One.Revit.Tracker;
using Autodesk.Revit.DB;

namespace Support
{
    internal class CreateSpacesElementType : CreateBase
    {
        public CreateSpacesElementType() : base("SheetLink_CreateSpaces")
        {

        }
        public override Element CreateElement(Phase phase)
        {
            var exportDocument = GetDocument();
            return exportDocument.Create.NewSpace(phase);
        }
    }
}
