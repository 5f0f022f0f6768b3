// Revit API stand-in (host program): an element that only carries extensible storage entities.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class DataStorage : Element
    {
        public static DataStorage Create(Document document) => document.Add(new DataStorage { Name = "Data Storage" });
    }
}
