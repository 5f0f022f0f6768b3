// Revit API stand-in (host program): what a schedule lists: its category and fields.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ScheduleDefinition : APIObject
    {
        private readonly List<ScheduleField> fields = new List<ScheduleField>();
        private readonly List<SchedulableField> schedulable = new List<SchedulableField>();
        private int nextFieldId;
        public ElementId CategoryId { get; set; } = ElementId.InvalidElementId;
        public bool IsKeySchedule { get; set; }
        public bool ShowHeaders { get; set; } = true;
        public bool ShowTitle { get; set; } = true;
        public bool IsItemized { get; set; } = true;
        public int GetFieldCount() => fields.Count;
        public ScheduleField GetField(int index) => fields[index];
        public ScheduleField GetField(ScheduleFieldId fieldId) => fields.FirstOrDefault(f => f.FieldId == fieldId);
        public IList<ScheduleFieldId> GetFieldOrder() => fields.Select(f => f.FieldId).ToList();
        public ScheduleFieldId GetFieldId(int index) => fields[index].FieldId;
        public IList<SchedulableField> GetSchedulableFields() => schedulable.ToList();
        /// <summary>Stand-in helper: makes a field available to AddField.</summary>
        public void AddSchedulableField(SchedulableField field) { if (!schedulable.Contains(field)) schedulable.Add(field); }
        public ScheduleField AddField(SchedulableField schedulableField)
        {
            var field = new ScheduleField(new ScheduleFieldId(nextFieldId++), schedulableField);
            fields.Add(field);
            return field;
        }
        public ScheduleField AddField(ScheduleFieldType fieldType, ElementId parameterId) => AddField(new SchedulableField(fieldType, parameterId));
        public void RemoveField(ScheduleFieldId fieldId) => fields.RemoveAll(f => f.FieldId == fieldId);
        public void ClearFields() => fields.Clear();
    }
}
