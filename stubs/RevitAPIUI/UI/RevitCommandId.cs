// Revit API stand-in (host program): the id of a Revit command (what PostCommand runs).
namespace Autodesk.Revit.UI
{
    public class RevitCommandId
    {
        private RevitCommandId(string name, int id) { Name = name; Id = id; }
        public string Name { get; }
        public int Id { get; }
        public bool CanHaveBinding => true;
        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand) => new RevitCommandId("ID_" + postableCommand, (int)postableCommand);
        public static RevitCommandId LookupCommandId(string name) => new RevitCommandId(name, -1);
    }
}
