// Revit API stand-in (host program): a field (column) of a schedule.
namespace Autodesk.Revit.DB
{
    public class ScheduleField : APIObject
    {
        internal ScheduleField(ScheduleFieldId id, SchedulableField source)
        { FieldId = id; FieldType = source.FieldType; ParameterId = source.ParameterId; ColumnHeading = source.Name; Name = source.Name; }
        public ScheduleFieldId FieldId { get; }
        public ScheduleFieldType FieldType { get; }
        public ElementId ParameterId { get; }
        public string ColumnHeading { get; set; }
        public bool IsHidden { get; set; }
        public bool IsCalculatedField => FieldType == ScheduleFieldType.Formula || FieldType == ScheduleFieldType.Percentage;
        public double GridColumnWidth { get; set; } = 1.0 / 12;
        private string Name { get; }
        public string GetName() => Name;
        /// <summary>Stand-in: the data type of the field's values.</summary>
        public ForgeTypeId SpecTypeId { get; set; } = new ForgeTypeId();
        public ForgeTypeId GetSpecTypeId() => SpecTypeId;
        private FormatOptions formatOptions = new FormatOptions { UseDefault = true };
        public FormatOptions GetFormatOptions() => formatOptions;
        public void SetFormatOptions(FormatOptions options) { formatOptions = options; }
        public SchedulableField GetSchedulableField() => new SchedulableField(FieldType, ParameterId) { Name = Name };
    }
}
