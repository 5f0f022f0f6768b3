// Revit API stand-in (host program): a field that a schedule can show.
namespace Autodesk.Revit.DB
{
    public class SchedulableField : APIObject
    {
        public SchedulableField() : this(ScheduleFieldType.Instance, ElementId.InvalidElementId) { }
        public SchedulableField(ScheduleFieldType fieldType, ElementId parameterId) { FieldType = fieldType; ParameterId = parameterId; }
        public ScheduleFieldType FieldType { get; set; }
        public ElementId ParameterId { get; set; }
        /// <summary>Stand-in: the field's name (what GetName returns).</summary>
        public string Name { get; set; } = string.Empty;
        public string GetName(Document document) => Name;
        public override bool Equals(object obj) => obj is SchedulableField f && f.FieldType == FieldType && f.ParameterId == ParameterId;
        public override int GetHashCode() => ParameterId.GetHashCode() ^ (int)FieldType;
    }
}
