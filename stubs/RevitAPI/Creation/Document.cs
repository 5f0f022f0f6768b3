// Revit API stand-in (host program): the factory of project elements (document.Create).
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public class Document : ItemFactoryBase
    {
        internal Document(DB.Document document) : base(document) { }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType) =>
            Place(new FamilyInstance { Symbol = symbol, Location = new LocationPoint(location) });

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType) =>
            Place(new FamilyInstance { Symbol = symbol, Location = new LocationPoint(location), LevelId = level?.Id ?? ElementId.InvalidElementId });

        public Room NewRoom(Level level, UV point) =>
            Owner.Add(new Room { LevelId = level.Id, Location = new LocationPoint(new XYZ(point.U, point.V, level.Elevation)), Category = Category.GetCategory(Owner, BuiltInCategory.OST_Rooms) });

        public Space NewSpace(Level level, UV point) =>
            Owner.Add(new Space { LevelId = level.Id, Location = new LocationPoint(new XYZ(point.U, point.V, level.Elevation)), Category = Category.GetCategory(Owner, BuiltInCategory.OST_MEPSpaces) });
    }
}
