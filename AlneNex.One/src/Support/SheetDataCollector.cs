/*
 * Reads sheet data from a Revit document for the sheet screen. It turns placeholder ViewSheets
 * into PlaceholderSheet records and lists schedules that pass IsSheetSchedule. It also maps a
 * schedule's visible fields onto known sheet parameters from ParametersManagerService. Results
 * come from LINQ Where/Select, so each enumeration queries the document again and builds new
 * objects.
 */
#region Namespaces

using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetGen;
using AlneNex.One.SheetGen.Services;
using AlneNex.Revit.DataCollectors;

#endregion

namespace Support
{
    internal partial class SheetDataCollector : IPlaceholderSheetSource
    {
        private readonly Document _doc;
        private readonly ParametersManagerService _parametersManagerService;

        public SheetDataCollector(Document document)
        {
            _doc = document;
            _parametersManagerService = ParametersManagerService.Instance;
        }

        public IEnumerable<PlaceholderSheet> CollectPlaceholderSheets()
        {
            IEnumerable<ViewSheet> viewSheets = _doc.CollectElements<ViewSheet>();

            return viewSheets.Where(x => x.IsPlaceholder)
                .Select(a =>
                {
                    PlaceholderSheet sheet = new PlaceholderSheet
                    {
                        SheetId = a.Id.Value,
                        Name = a.Name,
                        SheetNumber = a.SheetNumber,
                        OriginalNumber = a.SheetNumber
                    };
                    // The original and committed values start equal to the current id, number and
                    // name, giving later edits a baseline to compare against.
                    sheet.OriginalId = sheet.SheetId;
                    sheet.CommittedNumber = sheet.SheetNumber;
                    sheet.OriginalName = sheet.Name;
                    return sheet;
                });
        }

        public IEnumerable<ScheduleForParameters> CollectSheetSchedules()
        {
            var items = _doc.CollectElements<ViewSchedule>();

            // Every schedule returned is marked IsPlaceholder = false; only its name and element
            // id are carried over.
            return items.Where(IsSheetSchedule)
                .Select(a => new ScheduleForParameters
                {
                    IsPlaceholder = false, Name = a.Name, ScheduleId = a.Id.Value
                });
        }

        public IEnumerable<SelectionParameter> GetSheetParametersFromSheetSchedule(long scheduleId, bool usePlaceholderParameters = false)
        {
            List<SelectionParameter> result = new();
            
            Element element = _doc.GetElement(new ElementId(scheduleId));
            
            ViewSchedule viewSchedule = element as ViewSchedule;
            // An id that does not resolve to a ViewSchedule, including a deleted or non-schedule
            // element, yields an empty list rather than an error.
            if (viewSchedule == null) return result;
            // Field names are read in the schedule's own column order, so the result keeps that
            // order.
            List<string> names = viewSchedule.Definition.GetFieldOrder()
                .Select(p => viewSchedule.Definition.GetField(p).GetName()).ToList();
            List<SelectionParameter> parameters = usePlaceholderParameters ? _parametersManagerService.GetAllSheetPlaceholderParameters() : _parametersManagerService.GetAllExistingSheetParameters();
            List<SelectionParameter> generatedParameters = usePlaceholderParameters ? _parametersManagerService.GeneratedSheetPlaceholderParameters : _parametersManagerService.GeneratedExistingSheetParameters;
            foreach (string columnName in names)
            {
                // The regular parameter list is searched before the generated one. For example, if
                // a field named "Drawn By" exists only among the generated parameters, it is found
                // there. Fields matching neither list are skipped, and a name repeated in the
                // schedule yields repeated entries.
                SelectionParameter parameter = parameters?.FirstOrDefault(a => a.Name == columnName) ??
                                               generatedParameters?.FirstOrDefault(a => a.Name == columnName);
                if (parameter == null) continue;
                
                // Each match becomes a Schedule-type entry that takes ReadOnly and IsBoolean from
                // the matched parameter and its name from the schedule column.
                result.Add(new SelectionParameter
                {
                    ScheduleName = viewSchedule.Name,
                    Name = columnName,
                    Type = SelectionParameterType.Schedule,
                    ReadOnly = parameter.ReadOnly,
                    IsBoolean = parameter.IsBoolean
                });
            }

            return result;
        }
    }
}
