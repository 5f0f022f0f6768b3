// Revit API stand-in (host program): the settings of a document (its categories).
namespace Autodesk.Revit.DB
{
    public class Settings : APIObject
    {
        private readonly Document document;
        internal Settings(Document document) { this.document = document; Categories = new Categories(document); }
        public Categories Categories { get; }
    }
}
