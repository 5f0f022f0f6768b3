// Revit API stand-in (host program): a type of a family document with its parameter values.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FamilyType : APIObject
    {
        internal FamilyType(string name) { Name = name; }
        public string Name { get; internal set; }
        internal Dictionary<FamilyParameter, object> Values { get; } = new Dictionary<FamilyParameter, object>();
        public bool HasValue(FamilyParameter familyParameter) => Values.ContainsKey(familyParameter) && Values[familyParameter] != null;
        public string AsString(FamilyParameter familyParameter) => Values.TryGetValue(familyParameter, out var v) ? v as string : null;
        public int? AsInteger(FamilyParameter familyParameter) => Values.TryGetValue(familyParameter, out var v) && v is int i ? i : (int?)null;
        public double? AsDouble(FamilyParameter familyParameter) => Values.TryGetValue(familyParameter, out var v) && v is double d ? d : (double?)null;
        public ElementId AsElementId(FamilyParameter familyParameter) => Values.TryGetValue(familyParameter, out var v) ? v as ElementId : null;
        public string AsValueString(FamilyParameter familyParameter) => Values.TryGetValue(familyParameter, out var v) ? System.Convert.ToString(v, System.Globalization.CultureInfo.CurrentCulture) : null;
    }
}
