/*
 * Creates a new unplaced room on the given phase in the document that CreateBase supplies; as a
 * model change, this must run inside an open transaction.
 */
using AlneNex.One.Revit;
using AlneNex.One.Revit.Tracker;
using Autodesk.Revit.DB;

namespace Support
{
    internal class CreateRoomElementType : CreateBase
    {
        public CreateRoomElementType() : base("SheetLink_CreateRoom")
        {
            
        }
        public override Element CreateElement(Phase phase)
        {
            var exportDocument = GetDocument();
            return exportDocument.Create.NewRoom(phase);
        }
    }
}
