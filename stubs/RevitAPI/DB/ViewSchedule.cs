// Revit API stand-in (host program): a schedule view: its definition and the table it shows.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewSchedule : TableView
    {
        public ViewSchedule() { ViewType = ViewType.Schedule; }
        public ScheduleDefinition Definition { get; } = new ScheduleDefinition();
        public bool IsTitleblockRevisionSchedule { get; set; }
        public bool IsInternalKeynoteSchedule { get; set; }
        public bool IsTemplateSchedule => IsTemplate;
        public IList<ElementId> GetScheduleInstances(int segmentIndex) =>
            Document?.AllElements.OfType<ScheduleSheetInstance>().Where(s => s.ScheduleId == Id).Select(s => s.Id).ToList() ?? new List<ElementId>();

        public static ViewSchedule CreateSchedule(Document document, ElementId categoryId)
        {
            var schedule = document.Add(new ViewSchedule { Name = (Category.GetCategory(document, categoryId)?.Name ?? "Multi-Category") + " Schedule", Category = Category.GetCategory(document, BuiltInCategory.OST_Schedules) });
            schedule.Definition.CategoryId = categoryId;
            return schedule;
        }
        public static ViewSchedule CreateKeySchedule(Document document, ElementId categoryId)
        {
            var schedule = CreateSchedule(document, categoryId);
            schedule.Definition.IsKeySchedule = true;
            return schedule;
        }
    }
}
