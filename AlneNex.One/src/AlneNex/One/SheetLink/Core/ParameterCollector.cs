/*
 * The parameter columns the chosen entries offer. A schedule offers its visible fields (not the
 * calculated ones), as the schedule shows them; a model category offers the parameters of its
 * elements and of their types. A parameter offered by several entries is listed once, with every
 * entry that offers it in its Category list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AlneNex.One.SheetLink.Enums;
using AlneNex.One.SheetLink.Models;

namespace AlneNex.One.SheetLink.Core
{
    public static class ParameterCollector
    {
        public static List<RevitParameter> For(Document document, IEnumerable<ICategoryModel> entries)
        {
            var result = new List<RevitParameter>();
            foreach (var entry in entries.OfType<CategoryCollection>())
            {
                var offered = document.GetElement(new ElementId(entry.Id)) is ViewSchedule schedule
                    ? ScheduleFields(document, schedule, entry.GetElements())
                    : ElementParameters(document, entry.GetElements());
                foreach (var parameter in offered)
                {
                    var known = result.FirstOrDefault(p => p.Kind == parameter.Kind && p.IsType == parameter.IsType);
                    if (known == null)
                    {
                        known = parameter;
                        result.Add(known);
                    }

                    known.Category.Add(entry);
                }
            }

            return result;
        }

        private static IEnumerable<RevitParameter> ScheduleFields(Document document, ViewSchedule schedule, List<Element> elements)
        {
            var definition = schedule.Definition;
            for (var i = 0; i < definition.GetFieldCount(); i++)
            {
                var field = definition.GetField(i);
                if (field.IsHidden || field.IsCalculatedField) continue;
                var isType = field.FieldType == ScheduleFieldType.ElementType;
                var id = field.ParameterId.Value;
                var name = (document.GetElement(field.ParameterId) as ParameterElement)?.GetDefinition()?.Name ?? field.GetName();
                var parameter = new RevitParameter
                {
                    Id = id,
                    Name = field.ColumnHeading ?? name,
                    Kind = id < 0 ? "B:" + id : "P:" + name,
                    IsType = isType,
                    OtherParamType = OtherParamTypes.Schedule,
                    FieldType = field.FieldType.ToString(),
                    IsSelected = true,
                };
                var sample = elements.Select(parameter.Find).FirstOrDefault(p => p != null);
                parameter.StorageType = sample?.StorageType.ToString();
                parameter.IsReadOnly = sample?.IsReadOnly ?? false;
                yield return parameter;
            }
        }

        private static IEnumerable<RevitParameter> ElementParameters(Document document, List<Element> elements)
        {
            var seen = new HashSet<string>();
            foreach (var element in elements)
            {
                var type = document.GetElement(element.GetTypeId());
                var parameters = element.Parameters.Cast<Parameter>().Select(p => (p, false))
                    .Concat(type == null ? Enumerable.Empty<(Parameter, bool)>() : type.Parameters.Cast<Parameter>().Select(p => (p, true)));
                foreach (var (parameter, isType) in parameters)
                {
                    var created = RevitParameter.Create(parameter, isType, OtherParamTypes.Category);
                    if (seen.Add((isType ? "T" : "I") + created.Kind)) yield return created;
                }
            }
        }
    }
}
