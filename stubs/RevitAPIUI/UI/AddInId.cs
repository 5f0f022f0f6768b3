// Revit API stand-in (host program): the id of an add-in.
using System;

namespace Autodesk.Revit.UI
{
    public class AddInId
    {
        public AddInId(Guid value) { Value = value; }
        public Guid Value { get; }
        public Guid GetGUID() => Value;
        public string GetAddInName() => string.Empty;
    }
}
