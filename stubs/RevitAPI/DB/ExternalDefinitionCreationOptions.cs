// Revit API stand-in (host program): what a new shared parameter definition is made from.
using System;

namespace Autodesk.Revit.DB
{
    public class ExternalDefinitionCreationOptions : APIObject
    {
        private ForgeTypeId dataType;
        public ExternalDefinitionCreationOptions(string name, ForgeTypeId dataType) { Name = name; this.dataType = dataType; }
        public string Name { get; set; }
        public Guid GUID { get; set; } = Guid.Empty;
        public bool Visible { get; set; } = true;
        public bool UserModifiable { get; set; } = true;
        public bool HideWhenNoValue { get; set; }
        public string Description { get; set; } = string.Empty;
        public ForgeTypeId GetDataType() => dataType;
        public void SetDataType(ForgeTypeId value) { dataType = value; }
    }
}
